/*
 * Shows the JANUSConfiguration.Instance object in a WPF user control and filters what the user
 * types into its text boxes. The constructor stores that object in the Configuration dependency
 * property, builds the XAML tree, and then makes it the data context of the Main element. The
 * Loaded handler sets that data context again. Three PreviewTextInput handlers pass the sending
 * TextBox and the event to validation methods on the configuration; two of them also pass a length
 * of 4.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;


namespace Miviro.UniConfig.Configs.JANUS
{
  /// <summary>
  /// Interaction logic for CIDMessageUC.xaml
  /// </summary>
  public partial class CIDMessageUC: UserControl
  {
    //=================================
    #region Dependency Properties
    public JANUSConfiguration Configuration
    {
      get { return (JANUSConfiguration)GetValue(ConfigurationProperty); }
      set { SetValue(ConfigurationProperty, value); }
    }

    // Using a DependencyProperty as the backing store for Configuration.
    // This enables animation, styling, binding, etc...
    public static readonly DependencyProperty ConfigurationProperty =
      DependencyProperty.Register("Configuration", typeof(JANUSConfiguration),
      typeof(CIDMessageUC),
      new UIPropertyMetadata(null));
    #endregion
    //============================

    public CIDMessageUC()
    {
      // Чтение конфигурационных данных
      // -------------------------------------
      this.Configuration = JANUSConfiguration.Instance;
      //-------------------------------------
      InitializeComponent();
      // Main exists only after InitializeComponent, so this assignment must come after it.
      Main.DataContext = this.Configuration;
    }
    //=================================
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Sets the same configuration as the data context again each time the control is loaded.
      Main.DataContext = this.Configuration;
    }
    //=================================
    private void CidCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      // The cast yields null when the sender is not a TextBox; PreviewTextHex decides how the 4
      // and the event are used.
      this.Configuration.PreviewTextHex
          (sender as System.Windows.Controls.TextBox, 4, e);
    }
    //=================================
    private void CidCodeWithA_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      // Passes the same length of 4 as the hex handler, but PreviewTextWithA does the checking.
      this.Configuration.PreviewTextWithA
          (sender as System.Windows.Controls.TextBox, 4, e);
    }
    //====================================================================
    private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      // Unlike the other two handlers, this one passes no length, only the box and the event.
      this.Configuration.PreviewTextInputNonDiacritics
          (sender as System.Windows.Controls.TextBox, e);
    }
  }
}
