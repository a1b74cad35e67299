/*
 * Backs a WPF panel that edits the shared SXS26new_iConfiguration instance through data binding on
 * the element named Main. Three combo boxes choose a main and two backup transmission paths.
 * Duplicate choices are undone by resetting the combo, and accepted choices are forwarded to the
 * enclosing MainControl so it can show the matching tabs. Text handlers cap field lengths, reject
 * non-digit or non-hex characters with a warning box, and tell MainControl whether the SMS tab
 * should be visible.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i {
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using static Miviro.UniConfig.Enums;
  using System.Windows.Markup;
  using System.CodeDom.Compiler;
  using Miviro.UniConfig.Properties;

  /// <summary>
  /// Interaction logic for SXS26new_2xUC.xaml
  /// </summary>
  public partial class SXS26new_2xUC : UserControl {

    /// <summary>
    /// Its change callback re-points Main's DataContext, so assigning a different configuration
    /// from outside rebinds the whole panel.
    /// </summary>
    public static readonly DependencyProperty ConfigurationProperty =
        DependencyProperty.Register("Configuration", typeof(SXS26new_iConfiguration), typeof(SXS26new_2xUC),
            new UIPropertyMetadata(null, SXS26new_2xUC.onConfigurationChanged));

    public SXS26new_iConfiguration Configuration {
      get { return (SXS26new_iConfiguration)GetValue(ConfigurationProperty); }
      set { SetValue(ConfigurationProperty, value); }
    }

    /// <summary>
    /// Casts d back to this control; if d is some other type the callback does nothing. A null
    /// NewValue clears the bindings.
    /// </summary>
    private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      SXS26new_2xUC controlInstance = d as SXS26new_2xUC;

      if(controlInstance == null) {
        return;
      }

      controlInstance.Main.DataContext = e.NewValue;
    }

    public TextBox Password {
      get {
        return tbPassword;
      }
    }

    /// <summary>
    /// Setting Configuration already runs onConfigurationChanged, so the DataContext assignment
    /// after it repeats the same value.
    /// </summary>
    public SXS26new_2xUC() {
      this.InitializeComponent();
      Configuration = SXS26new_iConfiguration.Instance;
      Main.DataContext = Configuration;
    }

    /// <summary>
    /// The new path is stored before the check, so the stored value is the new choice even when it
    /// collides. Unknown skips the duplicate test, so several combos may hold it at once. On a
    /// collision the combo is reset to its first item and the parent is not notified; that reset
    /// raises this handler again with the first item.
    /// </summary>
    private void cbBackup1_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if(e.AddedItems != null && e.AddedItems.Count > 0) {
        TransmissionPathEnum transmissionPath = ((KeyValuePair<TransmissionPathEnum,string>)e.AddedItems[0]).Key;
        NewTransmissionPathBackup1 = transmissionPath;

        if(transmissionPath != TransmissionPathEnum.Unknown) {
          if(transmissionPath == NewTransmissionPathMain || transmissionPath == NewTransmissionPathBackup2) {
            ShowTransmissionPathWarningMessage(sender, transmissionPath);
            return;
          }
        }

        TransmissionPathChanged();
      }
    }

    private void cbMain_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if(e.AddedItems != null && e.AddedItems.Count > 0) {
        TransmissionPathEnum transmissionPath = ((KeyValuePair<TransmissionPathEnum, string>)e.AddedItems[0]).Key;
        NewTransmissionPathMain = transmissionPath;

        if(transmissionPath != TransmissionPathEnum.Unknown) {
          if(transmissionPath == NewTransmissionPathBackup1 || transmissionPath == NewTransmissionPathBackup2) {
            ShowTransmissionPathWarningMessage(sender, transmissionPath);
            return;
          }
        }

        TransmissionPathChanged();
      }
    }

    /// <summary>
    /// Unlike the two handlers above, there is no return after the reset, so
    /// TransmissionPathChanged still runs with the colliding value stored.
    /// </summary>
    private void cbBackup2_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if(e.AddedItems != null && e.AddedItems.Count > 0) {
        TransmissionPathEnum transmissionPath = ((KeyValuePair<TransmissionPathEnum, string>)e.AddedItems[0]).Key;
        NewTransmissionPathBackup2 = transmissionPath;

        if(transmissionPath != TransmissionPathEnum.Unknown) {
          if(transmissionPath == NewTransmissionPathMain || transmissionPath == NewTransmissionPathBackup1) {
            ShowTransmissionPathWarningMessage(sender, transmissionPath);
          }
        }

        TransmissionPathChanged();
      }
    }

    /// <summary>
    /// Sends the three stored paths to the nearest UserControl ancestor, which the cast requires to
    /// be a MainControl. With no ancestor found, nothing happens.
    /// </summary>
    private void TransmissionPathChanged() {
      DependencyObject ownerWindow = this.TryFindParent<UserControl>();
      if(ownerWindow != null) {
        ((MainControl)ownerWindow).ShowTransmitterPathTabs(
          NewTransmissionPathMain, NewTransmissionPathBackup1, NewTransmissionPathBackup2
            );
      }
    }

    /// <summary>
    /// Displays nothing itself; it only reselects item 0, and skips senders that are not ComboBoxes
    /// or combos with no items.
    /// </summary>
    private void ShowTransmissionPathWarningMessage(object sender, TransmissionPathEnum transmissionPath) {
      ComboBox cb = sender as ComboBox;
      if(cb != null && cb.Items.Count > 0) {
        cb.SelectedItem = cb.Items[0];
      }
    }

    /// <summary>
    /// Latest selections seen by the handlers; each holds the enum's default value until its combo
    /// raises SelectionChanged.
    /// </summary>
    private TransmissionPathEnum NewTransmissionPathMain{  get; set; }
    private TransmissionPathEnum NewTransmissionPathBackup1{  get; set; }
    private TransmissionPathEnum NewTransmissionPathBackup2{  get; set; }

    /// <summary>
    /// Sets DataContext again from the current Configuration once the control has loaded.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e) {
      Main.DataContext = Configuration;
    }

    #region Security

    /// <summary>
    /// Typing filters are delegated to the configuration, each with its own cap: 12 digits for the
    /// phone number, 8 for the PIN, 5 for the object number, 4 hex characters for TelInf and 10
    /// characters for the password.
    /// </summary>
    private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e) {
      Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
    }

    private void PreviewTextInputPIN(object sender, TextCompositionEventArgs e) {
      Configuration.PreviewTextInputNumberLenght(sender as TextBox, 8, e);
    }

    private void PreviewTextInputTelInf(object sender, TextCompositionEventArgs e) {
      Configuration.PreviewTextHex(sender as TextBox, 4, e);
    }

    private void PreviewTextInputObjectNumber(object sender, TextCompositionEventArgs e) {
      Configuration.PreviewTextInputNumberLenght(sender as TextBox, 5, e);
    }

    private void PreviewTextInputPsw(object sender, TextCompositionEventArgs e) {
      Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
    }

    private void TextPINChanged(object sender, TextChangedEventArgs e) {
      OnTextChanged(sender, 8, Properties.Resources.WrongFormatPIN, e);
    }

    private void TextTransNumberChanged(object sender, TextChangedEventArgs e) {
      OnTextChanged(sender, 5, Properties.Resources.WrongFormatTransNumber, e);
    }

    /// <summary>
    /// The text is cut to four characters, then checked one character at a time. For example,
    /// "1A2g" fails at 'g': WrongFormatIdenf is shown with the text and 'g', the box is cleared and
    /// refocused. Changing Text here raises TextChanged again with the shorter or empty text.
    /// e.Handled ends true for valid or empty text.
    /// </summary>
    private void TextHexIdenfChanged(object sender, TextChangedEventArgs e) {
      TextBox tb = sender as TextBox;
      if(tb.Text.Length > 4) {
        tb.Text = tb.Text.Substring(0, 4);
      }
      string text = tb.Text;
      bool b = true;
      foreach(var item in text.ToCharArray()) {
        b = IsDigitOrHex(item);
        if(!b) {
          MessageBoxWpf.Show(
            string.Format(Properties.Resources.WrongFormatIdenf,text,item.ToString()),
            string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None,
            Application.Current.MainWindow, false);
          tb.Text = string.Empty;
          tb.Focus();
          break;
        }
      }

      e.Handled = b;
    }

    /// <summary>
    /// Only enforces the 10-character cap; no character check is made.
    /// </summary>
    protected void OnTextPswChanged(object sender, TextChangedEventArgs e) {
      TextBox tb = sender as TextBox;
      if(tb.Text.Length > 10) {
        tb.Text = tb.Text.Substring(0, 10);
      }
    }

    /// <summary>
    /// Accepts digits and uppercase A to F only, so "ab12" is rejected at 'a'.
    /// </summary>
    private bool IsDigitOrHex(char c) {
      if(c >= '0' && c <= '9' ||
        c >= 'A' && c <= 'B' || c == 'C' || c == 'D' || c == 'E' || c == 'F'
        ) {
        return true;
      }

      return false;
    }

    private bool IsDigit(char c) {
      return (c >= '0' && c <= '9');
    }

    /// <summary>
    /// Acts only after the digit check passes. The SMS flag is true when this box has text.
    /// Otherwise it stays true while any of tbNumber1 to tbNumber8 holds non-whitespace text, and
    /// becomes false only when all eight are blank.
    /// </summary>
    private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e) {
      if(OnTextChanged(sender, 12, Properties.Resources.WrongFormatPhoneNumber, e)){
        bool b = false;
        if((sender as TextBox).Text.Length > 0) {
          b = true;
        } else if(string.IsNullOrEmpty(tbNumber1.Text.Trim()) && string.IsNullOrEmpty(tbNumber2.Text.Trim()) && 
            string.IsNullOrEmpty(tbNumber3.Text.Trim()) && string.IsNullOrEmpty(tbNumber4.Text.Trim()) && 
            string.IsNullOrEmpty(tbNumber5.Text.Trim()) && string.IsNullOrEmpty(tbNumber6.Text.Trim()) && 
            string.IsNullOrEmpty(tbNumber7.Text.Trim()) && string.IsNullOrEmpty(tbNumber8.Text.Trim())) {
          b = false;
        } else {
          b = true;
        }

        DependencyObject ownerWindow = this.TryFindParent<UserControl>();
        if(ownerWindow != null) {
          ((MainControl)ownerWindow).ShowTextSMSTab(b);
        }
      }
    }

    /// <summary>
    /// Truncates to the limit, so a limit of 5 turns "1234567" into "12345". It then stops at the
    /// first non-digit: it shows the template with {0} as the text and {1} as that character,
    /// clears and focuses the box, and returns false. Empty text returns true.
    /// </summary>
    private bool OnTextChanged(object sender, int validateTextBoxLenght, string templateMessage, TextChangedEventArgs e) {
      TextBox tb = sender as TextBox;
      if(tb.Text.Length > validateTextBoxLenght) {
        tb.Text = tb.Text.Substring(0, validateTextBoxLenght);
      }
      string text = tb.Text;
      foreach(var item in text.ToCharArray()) {
        if(!IsDigit(item)) {
          MessageBoxWpf.Show(
            string.Format(templateMessage, text, item.ToString()),
            string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None,
            Application.Current.MainWindow, false);
          tb.Text = string.Empty;
          tb.Focus();
          return false;
        }
      }
      
      return true;
    }

    #endregion Security

  }
}
