/*
 * Binds the SMS tab to the shared SXS26new_2x configuration instance, and enables the
 * communication fields only while a phone number has been typed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Miviro.UniConfig.Configs.SXS26new_2x
{
	/// <summary>
	/// Interaction logic for SMSTabUC.xaml
	/// </summary>
	public partial class SMSTabUC : UserControl
	{
		#region Variables

		public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration), typeof(SMSTabUC), new UIPropertyMetadata(null));

		#endregion

		#region Public properties

		public SXS26new_2xConfiguration Configuration
		{
			get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
			set { SetValue(ConfigurationProperty, value); }
		}

		#endregion

		#region Constructor

		public SMSTabUC()
		{
			// The configuration is read from the shared Instance before InitializeComponent. Main
			// exists only after InitializeComponent, so its DataContext must be set last.
			this.Configuration = SXS26new_2xConfiguration.Instance as SXS26new_2xConfiguration;
			this.InitializeComponent();

			this.Main.DataContext = this.Configuration;
		}

		#endregion

		#region Standard events

		private void tbPhoneNumberPCO_TextChanged(object sender, TextChangedEventArgs e)
		{
			// An empty phone number disables the address, net, counter and checkbox fields, and
			// any text at all enables them.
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
			this.tbAddresse.IsEnabled = this.tbNet.IsEnabled = this.tbCounterActualCommunication.IsEnabled = isEditable;
			this.tbCounterBackupCommunication.IsEnabled = this.cbDontSendInfo.IsEnabled = this.cbTestTlfLine.IsEnabled = isEditable;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Set again on Loaded, so the grid shows whatever Configuration holds at that point.
			this.Main.DataContext = this.Configuration;
		}

		#endregion

		#region Implementation

		private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
		{
			// Hands the keystroke and the value 12 for this field to the configuration's shared
			// input check.
			Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
		}
		#endregion
	}
}
