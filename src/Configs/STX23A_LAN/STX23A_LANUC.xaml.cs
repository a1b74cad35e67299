/*
 * Code-behind for the STX23A_LAN settings control, which binds its Configuration dependency
 * property to Main and coordinates combo boxes choosing the main and backup transmission paths.
 * Each selection handler records the chosen key in a private property. It then either reverts its
 * combo box to the first item when the pair is not allowed, or asks the parent MainControl to show
 * the tabs for the current pair.
 */
using Miviro.UniConfig.Configs.STX23A_G2;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    /// <summary>
    /// Interaction logic for STX23A_LANUC.xaml
    /// </summary>
    public partial class STX23A_LANUC : UserControl
    {
        #region Propeties

        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_LANConfiguration), typeof(STX23A_LANUC), new UIPropertyMetadata(null, onConfigurationChanged));

        public STX23A_LANConfiguration Configuration
        {
            get { return (STX23A_LANConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as STX23A_LANUC;
            if (uc == null)
                return;
            uc.Main.DataContext = e.NewValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// These hold the last keys taken from the main and backup combo boxes and start at the
        /// enum's default. They are overwritten before the pairing rules are checked, so they
        /// briefly hold a rejected choice until the reverted selection is reported.
        /// </summary>
        private Enums.STXTransmissionPathEnum NewTransmissionPathMain { get; set; }

        private Enums.STXTransmissionPathEnum NewTransmissionPathBackup { get; set; }

        #endregion

        #region Constructoes

        public STX23A_LANUC()
        {
            InitializeComponent();
            Main.DataContext = Configuration;
        }

        #endregion

        #region Events

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void cbMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // Items must be KeyValuePair<STXTransmissionPathEnum, string> entries; any other
                // item type makes this cast throw InvalidCastException.
                var transmissionPath = ((System.Collections.Generic.KeyValuePair<Enums.STXTransmissionPathEnum, string>)e.AddedItems[0]).Key;
                NewTransmissionPathMain = transmissionPath;

                if (transmissionPath == Enums.STXTransmissionPathEnum.SMRGPRS)
                {
                    // With SMRGPRS as main, the backup box is forced to its first entry. This
                    // matches the backup handler, which reverts every backup choice while main is
                    // SMRGPRS.
                    cbBackup1.SelectedItem = cbBackup1.Items[0];
                }

                // Example: with backup LAN, choosing LAN as main reverts the main box to its first
                // item. That change raises this handler again, which records the first item's key
                // and, unless that key also conflicts, notifies the parent.
                if (transmissionPath != Enums.STXTransmissionPathEnum.Unknown && transmissionPath == NewTransmissionPathBackup)
                {
                    SetDefaultTransmissionPath(sender);
                }
                else
                {
                    TransmissionPathChanged();
                }
            }
        }

        private void cbBackup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var transmissionPath = ((System.Collections.Generic.KeyValuePair<Enums.STXTransmissionPathEnum, string>)e.AddedItems[0]).Key;
                NewTransmissionPathBackup = transmissionPath;
                // The backup choice is reset to the first item when the main path is SMRGPRS, when
                // SMR is paired with LAN, or when it repeats the main path; Unknown never counts as a
                // repeat.
                if (NewTransmissionPathMain == Enums.STXTransmissionPathEnum.SMRGPRS ||
                    (NewTransmissionPathMain == Enums.STXTransmissionPathEnum.SMR && transmissionPath == Enums.STXTransmissionPathEnum.LAN) ||
                    (transmissionPath != Enums.STXTransmissionPathEnum.Unknown && transmissionPath == NewTransmissionPathMain))
                {
                    SetDefaultTransmissionPath(sender);
                }
                else
                {
                    TransmissionPathChanged();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing when sender is not a ComboBox or has no items; otherwise the first item
        /// becomes the default path.
        /// </summary>
        private void SetDefaultTransmissionPath(object sender)
        {
            var cb = sender as ComboBox;
            if (cb != null && cb.Items.Count > 0)
            {
                cb.SelectedItem = cb.Items[0];
            }
        }

        /// <summary>
        /// The UserControl found is cast to MainControl, so an ancestor of another type makes the
        /// cast throw, while a null result skips the call. Both paths are passed so the parent can
        /// show tabs for the whole pair.
        /// </summary>
        private void TransmissionPathChanged()
        {
            var parent = this.TryFindParent<UserControl>();
            if (parent != null)
            {
                ((MainControl)parent).ShowTransmitterPathTabs(NewTransmissionPathMain, NewTransmissionPathBackup);
            }
        }

        #endregion
    }
}
