/*
 * Registers MainWindow dependency properties for bindings: version text, the current IConfig,
 * three lock flags that start true, and the selected device type, which starts as unknown.
 */
using com.obdevan.SerialCommunication;
using System.Windows;
using Miviro.Resolver;

namespace Miviro.UniConfig {
    public partial class MainWindow : Window {
        public static readonly DependencyProperty VersionProperty =
             DependencyProperty.Register("Version", typeof(string), typeof(MainWindow),
                 new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ConfigProperty =
             DependencyProperty.Register("Config", typeof(IConfig), typeof(MainWindow),
                 new UIPropertyMetadata(null));

        /// <summary>
        /// IsLocked calls IsLockedChanged on each change; IsLockedDev and IsLockedComm have no
        /// callback, so changing them runs no code here.
        /// </summary>
        public static readonly DependencyProperty IsLockedProperty =
             DependencyProperty.Register("IsLocked", typeof(bool), typeof(MainWindow),
                 new UIPropertyMetadata(true, IsLockedChanged));

        public static readonly DependencyProperty IsLockedDevProperty =
             DependencyProperty.Register("IsLockedDev", typeof(bool), typeof(MainWindow),
                 new UIPropertyMetadata(true));

        public static readonly DependencyProperty IsLockedCommProperty =
             DependencyProperty.Register("IsLockedComm", typeof(bool), typeof(MainWindow),
                 new UIPropertyMetadata(true));

        /// <summary>
        /// Changing SelectedDevice runs SelectedDeviceChanged; setting the same value again raises
        /// no callback, because WPF skips unchanged values.
        /// </summary>
        public static readonly DependencyProperty SelectedDeviceProperty =
             DependencyProperty.Register("SelectedDevice", typeof(Enums.DeviceTypeEnum), typeof(MainWindow),
                 new UIPropertyMetadata(Enums.DeviceTypeEnum.unknown, SelectedDeviceChanged));
    }
}
