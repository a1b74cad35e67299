namespace Miviro.UniConfig.Configs.SXS26new
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    using Miviro.UniConfig.Configs.SXS26new;

    /// <summary>
    /// Interaction logic for SXS26newUC.xaml
    /// </summary>
    public partial class SXS26newUC : UserControl
    {
        /// <summary>
        /// Zdefiniowanie wlasciwosci w Dependency Property 
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26newConfiguration), typeof(SXS26newUC), new UIPropertyMetadata(null, onConfigurationChanged));

        /// <summary>
        /// Obs³uga zmiany wartoœci Configuration w Dependency Property
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every instance, so the owning control comes in
            // as d and has to be recovered by a cast.
            SXS26newUC sxs26NewUC = d as SXS26newUC;
            if (sxs26NewUC == null)
            {
                return;
            }

            // The grid's DataContext follows the property, so assigning a new Configuration
            // rebinds every field under Main without any further call.
            sxs26NewUC.Main.DataContext = e.NewValue;
        }

        /// <summary>
        /// Gets or sets the Configuration
        /// Pobiera lub ustawia konfiguracjê telefonu
        /// </summary>
        public SXS26newConfiguration Configuration
        {
            get
            {
                return (SXS26newConfiguration)GetValue(ConfigurationProperty);
            }

            set
            {
                SetValue(ConfigurationProperty, value);
            }
        }

        #region public properties

        /// <summary>
        /// Gets Password
        /// </summary>
        public TextBox Password
        {
            get
            {
                return tbPassword;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets new path type for main path.
        /// </summary>
        private Enums.TransmissionPathEnum NewTransmissionPathMain { get; set; }

        /// <summary>
        /// Gets or sets new path type for backup path1.
        /// </summary>
        private Enums.TransmissionPathEnum NewTransmissionPathBackup1 { get; set; }

        /// <summary>
        /// Gets or sets new path type for backup path2.
        /// </summary>
        private Enums.TransmissionPathEnum NewTransmissionPathBackup2 { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SXS26newUC"/> class.
        /// Konstruktor
        /// </summary>
        public SXS26newUC()
        {
            InitializeComponent();
            // Every instance of this control edits the same shared configuration object, so edits
            // in one instance show up in all of them.
            Configuration = SXS26newConfiguration.Instance;
            Main.DataContext = Configuration;
        }

        private void cbBackup1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                KeyValuePair<Enums.TransmissionPathEnum, string> transPath = (KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0];
                // The key is stored before the duplicate check. A rejected choice is therefore
                // recorded briefly, until the reset in ShowTransmissionPathWarningMessage raises
                // SelectionChanged again and overwrites it with the first item's key.
                NewTransmissionPathBackup1 = transPath.Key;
                // If new path is different that "None".
                if (transPath.Key != Enums.TransmissionPathEnum.Unknown)
                {
                    // If selected path was used before.
                    if (transPath.Key == NewTransmissionPathMain || transPath.Key == NewTransmissionPathBackup2)
                    {
                        // Returning here skips the tab refresh for the rejected key. The refresh
                        // then comes from the re-entrant call caused by the reset.
                        ShowTransmissionPathWarningMessage(sender, transPath.Key);
                        return;
                    }
                }

                TransmissionPathChanged();
            }
        }

        private void cbMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                KeyValuePair<Enums.TransmissionPathEnum, string> transPath = (KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0];
                // The key is stored before the duplicate check, just as for backup 1. NoPath may
                // repeat on any of the three combos, but any other path may be used by only one of
                // them.
                NewTransmissionPathMain = transPath.Key;
                // If new path is different that "None".
                if (transPath.Key != Enums.TransmissionPathEnum.Unknown)
                {
                    // If selected path was used before.
                    if (transPath.Key == NewTransmissionPathBackup1 || transPath.Key == NewTransmissionPathBackup2)
                    {
                        ShowTransmissionPathWarningMessage(sender, transPath.Key);
                        return;
                    }
                }

                TransmissionPathChanged();
            }
        }

        private void cbBackup2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                KeyValuePair<Enums.TransmissionPathEnum, string> transPath = (KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0];
                // The key is stored before the check, just as for the other two combos.
                NewTransmissionPathBackup2 = transPath.Key;
                // If new path is different that "None".
                if (transPath.Key != Enums.TransmissionPathEnum.Unknown)
                {
                    // If selected path was used before.
                    if (transPath.Key == NewTransmissionPathMain || transPath.Key == NewTransmissionPathBackup1)
                    {
                        ShowTransmissionPathWarningMessage(sender, transPath.Key);
                    }
                }

                TransmissionPathChanged();
            }
        }

        /// <summary>
        /// Updates transmitter path tabs in the parent control.
        /// </summary>
        private void TransmissionPathChanged()
        {
            // This finds the nearest UserControl ancestor and then casts it to MainControl. The
            // control must sit directly inside a MainControl, or the cast throws an
            // InvalidCastException. A missing ancestor is silently ignored.
            DependencyObject child = this.TryFindParent<UserControl>();
            if (child != null)
            {
                MainControl parent = (MainControl)child;
                parent.ShowTransmitterPathTabs(NewTransmissionPathMain, NewTransmissionPathBackup1, NewTransmissionPathBackup2);
            }
        }

        /// <summary>
        /// Resets the ComboBox selection to its first item.
        /// </summary>
        /// <param name="sender">ComboBox sender</param>
        /// <param name="transmissionPath">Selected path type</param>
        private void ShowTransmissionPathWarningMessage(object sender, Enums.TransmissionPathEnum transmissionPath)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null && cb.Items.Count > 0)
            {
                // Setting SelectedItem raises SelectionChanged on the same combo again. The
                // handler re-enters with the first item, stores that key, and runs its own
                // duplicate check and tab refresh.
                cb.SelectedItem = cb.Items[0];
            }
        }

        /// <summary>
        /// wywo³uje siê po za³adowaniu kontrolki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again each time the control is re-attached to the visual tree, and
            // this re-applies the current Configuration as the grid's DataContext.
            Main.DataContext = Configuration;
        }

        /// <summary>
        /// Ogranicza lenght pola
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // The limits passed here (12, 8, 4, 5, 10) must match the ones the TextChanged
            // handlers truncate to. If they differ, the two checks disagree about the maximum
            // length.
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }

        /// <summary>
        /// Ogranicza lenght pola
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewTextInputPIN(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 8, e);
        }

        /// <summary>
        /// Ogranicza lenght pola
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewTextInputTelInf(object sender, TextCompositionEventArgs e)
        {
            // The hex ID is limited to 4 characters. TextHexIdenfChanged truncates to the same
            // length.
            Configuration.PreviewTextHex_19AF(sender as TextBox, 4, e);
        }

        /// <summary>
        /// Ogranicza lenght pola
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewTextInputObjectNumber(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 5, e);
        }

        /// <summary>
        /// Ogranicza lenght pola
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreviewTextInputPsw(object sender, TextCompositionEventArgs e)
        {
            // The password uses the length-only check, so any characters are allowed, up to 10.
            Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        /// <summary>
        /// Bezpieczeñstwo wpisywania danych do kontrolki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextPINChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(sender, 8, Properties.Resources.WrongFormatPIN, e);
        }

        /// <summary>
        /// Bezpieczeñstwo wpisywania danych do kontrolki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextTransNumberChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(sender, 5, Properties.Resources.WrongFormatTransNumber, e);
        }

        /// <summary>
        /// Bezpieczeñstwo wpisywania danych do kontrolki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextHexIdenfChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (textBox.Text.Length > 4)
            {
                // Assigning Text re-raises TextChanged, so a nested call validates the shortened
                // text before this call goes on. For example, pasting "12345" leaves "1234".
                textBox.Text = textBox.Text.Substring(0, 4);
            }

            string text = textBox.Text;
            bool valid = true;
            foreach (char c in text.ToCharArray())
            {
                // The loop stops at the first bad character. The warning shows the whole text and
                // that character, for example text "12G4" with 'G'.
                valid = IsDigitOrHex(c);
                if (!valid)
                {
                    MessageBoxWpf.Show(
                        string.Format(
                            Properties.Resources.WrongFormatIdenf,
                            text,
                            c.ToString()),
                        string.Empty,
                        WPFMessageBoxButtons.OK,
                        WPFMessageBoxImage.Warning,
                        WPFMessageBoxResult.None,
                        Application.Current.MainWindow,
                        false);

                    // Clearing the box raises TextChanged again. Empty text has no characters to
                    // check, so the nested call passes.
                    textBox.Text = string.Empty;
                    textBox.Focus();
                    break;
                }
            }

            // Handled is true only when every character passed. Empty text counts as valid.
            e.Handled = valid;
        }

        /// <summary>
        /// Bezpieczeñstwo wpisywania danych do kontrolki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnTextPswChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // Only the length is enforced here, with no character check, which matches
            // PreviewTextInputPsw.
            if (textBox.Text.Length > 10)
            {
                textBox.Text = textBox.Text.Substring(0, 10);
            }
        }

        /// <summary>
        /// check if char is 0-9 or A-F
        /// </summary>
        /// <param name="c">char to check</param>
        /// <returns>true if is in 0-9 A-F characters</returns> 
        private bool IsDigitOrHex(char c)
        {
            // Only uppercase A-F are accepted. "1A2F" passes, but "1a2f" is rejected and the box
            // is cleared.
            return ((c >= '0' && c <= '9')
                    || (c == 'A')
                    || (c == 'B')
                    || (c == 'C')
                    || (c == 'D')
                    || (c == 'E')
                    || (c == 'F'));
        }

        private bool IsDigit(char c)
        {
            return (c >= '0' && c <= '9');
        }
        
        /// <summary>
        /// Bezpieczeñstwo wpisywania numeru telefonu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // jeœli kontrolka nie posiada iollegalcharow
            if (OnTextChanged(sender, 12, Properties.Resources.WrongFormatPhoneNumber, e))
            {
                bool tabVisibility = false;
                // jeœli wysy³any jest sms
                if ((sender as TextBox).Text.Length > 0)
                {
                    tabVisibility = true;
                }
                else if (string.IsNullOrEmpty(tbNumber1.Text.Trim()) && string.IsNullOrEmpty(tbNumber2.Text.Trim()) && string.IsNullOrEmpty(tbNumber3.Text.Trim())
                && string.IsNullOrEmpty(tbNumber4.Text.Trim()) && string.IsNullOrEmpty(tbNumber5.Text.Trim()) && string.IsNullOrEmpty(tbNumber6.Text.Trim())
                && string.IsNullOrEmpty(tbNumber7.Text.Trim()) && string.IsNullOrEmpty(tbNumber8.Text.Trim()))
                {
                    // jeŸli nie ma numerów wybranych do wysy³ania
                    tabVisibility = false;
                }
                else
                {
                    tabVisibility = true; 
                }

                // The tab update runs only when the text was all digits. A box cleared by
                // OnTextChanged still gets an update from the nested TextChanged call, which sees
                // empty text.
                DependencyObject child = this.TryFindParent<UserControl>();
                if (child != null)
                {
                    MainControl parent = (MainControl)child;
                    parent.ShowTextSMSTab(tabVisibility);
                }
            }
        }

        /// <summary>
        /// Bezpieczeñstwo wpisywania danych do kontrolki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="validateTextBoxLenght"></param>
        /// <param name="templateMessage"></param>
        /// <param name="e"></param>
        /// <returns>
        /// true, jeœli tekst zawiera tylko cyfry
        /// </returns>
        private bool OnTextChanged(object sender, int validateTextBoxLenght, string templateMessage, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // Assigning the shortened Text re-enters this method through TextChanged. For example,
            // 13 typed digits are cut to 12, and the nested call checks those 12.
            if (textBox.Text.Length > validateTextBoxLenght)
            {
                textBox.Text = textBox.Text.Substring(0, validateTextBoxLenght);
            }

            string text = textBox.Text;
            // This check accepts only ASCII digits, so characters such as '+', spaces or '-' in a
            // phone number trigger the warning and clear the box.
            foreach (char c in text.ToCharArray())
            {
                if (!IsDigit(c))
                {
                    MessageBoxWpf.Show(
                        string.Format(
                            templateMessage,
                            text,
                            c.ToString()),
                        string.Empty,
                        WPFMessageBoxButtons.OK,
                        WPFMessageBoxImage.Warning,
                        WPFMessageBoxResult.None,
                        Application.Current.MainWindow,
                        false);

                    // Clearing raises TextChanged again. The nested call sees empty text and
                    // returns true, while this outer call still returns false.
                    textBox.Text = string.Empty;
                    textBox.Focus();
                    return false;
                }
            }

            return true;
        }
    }
}
