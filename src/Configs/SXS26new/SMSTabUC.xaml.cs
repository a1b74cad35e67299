/*
 * Code-behind for the SMS settings tab, bound to the shared SXS26newConfiguration instance.
 * Entering a phone number enables the related address, net, counter and "don't send" fields, and
 * clearing it disables them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Miviro.UniConfig.Configs.SXS26new
{
	public partial class SMSTabUC : UserControl
	{
		#region Properties
		public SXS26newConfiguration Configuration
		{
			get { return (SXS26newConfiguration)GetValue(ConfigurationProperty); }
			set { SetValue(ConfigurationProperty, value); }
		}
		#endregion // Properties

		#region Dependency Properties
		public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register(
			"Configuration", typeof(SXS26newConfiguration), typeof(SMSTabUC), new UIPropertyMetadata(null));
		#endregion // Dependency Properties

		public SMSTabUC()
		{
			this.Configuration = SXS26newConfiguration.Instance;

			InitializeComponent();

			// Main exists only after InitializeComponent, so the DataContext is assigned
			// afterwards; Loaded assigns it again.
			Main.DataContext = this.Configuration;
		}

		private void tbPhoneNumberPCO_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Any non-empty text enables the dependent fields, and an empty box disables them
			// again.
			if ((sender as TextBox).Text.Length > 0)
			{
				IsEditable(true);
			}
			else
			{
				IsEditable(false);
			}

		}
		private void IsEditable(bool isEditable)
		{
			this.tbAddresse.IsEnabled = isEditable;
			this.tbNet.IsEnabled = isEditable;
			this.tbCounterActualCommunication.IsEnabled = isEditable;
			this.tbCounterBackupCommunication.IsEnabled = isEditable;
			this.cbDontSendInfo.IsEnabled = isEditable;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			Main.DataContext = this.Configuration;
		}

		private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
		{
			// The check is left to the shared configuration, which receives the target TextBox and
			// a length of 12.
			Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
		}
	}
}
