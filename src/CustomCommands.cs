/*
 * Defines the application's WPF routed UI commands as shared static instances. Each command has a
 * Czech display text, a command name, this class as its owner type, and one or more keyboard
 * gestures. A RoutedUICommand holds no logic itself. It routes up the element tree until a
 * CommandBinding handles it, so a gesture only works where such a binding is in scope.
 */
namespace Miviro.UniConfig
{
    using System.Windows.Input;

    public static class CustomCommands
    {
        /// <summary>
        /// F2 is a bare function key. KeyGesture accepts function keys with no modifier, but a
        /// letter key alone would make the constructor throw NotSupportedException, which is why
        /// the letter shortcuts further down all carry Ctrl or Alt.
        /// </summary>
        public static readonly RoutedUICommand UploadCommand = new RoutedUICommand(
            "Uložit konfiguraci do zařízení", "UploadCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.F2) });

        public static readonly RoutedUICommand NewCfgCommand = new RoutedUICommand(
            "Prázdná konfigurace", "NewCfgCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.F8) });

        public static readonly RoutedUICommand DownloadCommand = new RoutedUICommand(
            "Načíst konfiguraci ze zařízení", "DownloadCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.F3) });

        public static readonly RoutedUICommand SaveToFileCommand = new RoutedUICommand(
            "Uložit konfiguraci do souboru", "SaveToFileCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.F9) });

        /// <summary>
        /// F4 here has no modifier, so it does not clash with the Alt+F4 gesture that ExitCommand
        /// also registers.
        /// </summary>
        public static readonly RoutedUICommand LoadFromFileCommand = new RoutedUICommand(
            "Načíst konfiguraci ze souboru", "LoadFromFileCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.F4) });

        public static readonly RoutedUICommand VerifyCommand = new RoutedUICommand(
            "Zkontrolovat konfiguraci", "VerifyCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.F5) });

        /// <summary>
        /// Three gestures in one collection all raise the same command. A MenuItem bound to the
        /// command shows only the first of them, Alt+X, as its shortcut text.
        /// </summary>
        public static readonly RoutedUICommand ExitCommand = new RoutedUICommand(
            "Ukončit", "ExitCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.X, ModifierKeys.Alt), 
                                         new KeyGesture(Key.Q, ModifierKeys.Alt),
            new KeyGesture (Key.F4 , ModifierKeys.Alt)});

        public static readonly RoutedUICommand AboutCommand = new RoutedUICommand(
            "O programu", "AboutCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.O, ModifierKeys.Control) });

        public static readonly RoutedUICommand SetCommParamsCommand = new RoutedUICommand(
            "Nastavit komunikaci", "SetCommParamsCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.K, ModifierKeys.Control) });

        public static readonly RoutedUICommand SelectDeviceCommand = new RoutedUICommand(
            "Výběr zařízení", "SelectDeviceCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.Z, ModifierKeys.Control) });

        public static readonly RoutedUICommand FlashFirmwareCommand = new RoutedUICommand(
            "Zápis firmware do zařízení", "FlashFirmwareCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.F, ModifierKeys.Control) });

        public static readonly RoutedUICommand HelpCommand = new RoutedUICommand(
            "Nápověda", "HelpCommand", typeof(CustomCommands),
            new InputGestureCollection { new KeyGesture(Key.H, ModifierKeys.Control) });
    }
}
