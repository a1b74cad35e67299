/*
 * Configuration panel for the G2 variant, bound to an STX23A_G2Configuration through the Main
 * element, with IP keystroke filtering handed to the configuration. Two combo boxes choose the
 * main and backup transmission paths. Their SelectionChanged handlers record each choice in a
 * private property. They reset the backup box to its first item whenever both boxes would name the
 * same path other than Unknown.
 */
using Miviro.UniConfig.Configs.STX23A_G2;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_G2
{
    /// <summary>
    /// Interaction logic for STX23A_G2UC.xaml
    /// </summary>
    public partial class STX23A_G2UC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_G2Configuration),
                 typeof(STX23A_G2UC),
                 new UIPropertyMetadata(null,
                     new PropertyChangedCallback(onConfigurationChanged)));

        public STX23A_G2Configuration Configuration
        {
            get
            {
                return (STX23A_G2Configuration)GetValue(ConfigurationProperty);
            }
            set
            {
                SetValue(ConfigurationProperty, value);
            }
        }

        private static void onConfigurationChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            STX23A_G2UC control = d as STX23A_G2UC;
            if (control == null) return;

            control.Main.DataContext = e.NewValue;
        }

        /// <summary>
        /// These hold the last key picked in each combo box; both start at the enum's default value
        /// until a selection arrives.
        /// </summary>
        private Enums.STXTransmissionPathEnumG2 NewTransmissionPathMain { get; set; }

        private Enums.STXTransmissionPathEnumG2 NewTransmissionPathBackup { get; set; }

        public STX23A_G2UC()
        {
            InitializeComponent();

            Main.DataContext = Configuration;
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        /// <summary>
        /// Main and backup must never name the same path, though both may be Unknown (off). If main takes
        /// the backup's path, backup is reset to its first item, and that reset raises
        /// cbBackup_SelectionChanged.
        /// </summary>
        private void cbMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // Items are expected to be KeyValuePair entries keyed by the path enum; only the
                // Key is used here.
                Enums.STXTransmissionPathEnumG2 selValue = ((KeyValuePair<Enums.STXTransmissionPathEnumG2, string>)e.AddedItems[0]).Key;
                NewTransmissionPathMain = selValue;
                if (selValue != Enums.STXTransmissionPathEnumG2.Unknown && selValue == NewTransmissionPathBackup)
                {
                    // Changing SelectedItem re-enters cbBackup_SelectionChanged with the first
                    // item, which updates NewTransmissionPathBackup.
                    cbBackup.SelectedItem = cbBackup.Items[0];
                    return;
                }
            }
            Enums.STXTransmissionPathEnumG2 curVal = (Enums.STXTransmissionPathEnumG2)Configuration.SelectedPathMain;
        }

        private void cbBackup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                Enums.STXTransmissionPathEnumG2 selValue = ((KeyValuePair<Enums.STXTransmissionPathEnumG2, string>)e.AddedItems[0]).Key;
                NewTransmissionPathBackup = selValue;
                // Example: main holds path A and the user picks A for backup. The backup box snaps
                // back to its first item, and that new selection runs this handler again.
                if (selValue != Enums.STXTransmissionPathEnumG2.Unknown && selValue == NewTransmissionPathMain)
                {
                    SetDefaultTransmissionPath(sender);
                    return;
                }
            }
        }

        private void SetDefaultTransmissionPath(object sender)
        {
            ComboBox comboBox = sender as ComboBox;
            // Senders that are not a ComboBox, or that have no items, are left alone.
            if (comboBox != null && comboBox.Items.Count > 0)
            {
                comboBox.SelectedItem = comboBox.Items[0];
            }
        }
    }
}
