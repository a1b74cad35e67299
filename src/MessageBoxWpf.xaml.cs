/*
 * Shows a modal message dialog defined in XAML and returns which button closed it. Every static
 * Show overload funnels into the seven-argument one, which creates a window through the private
 * constructor, calls setValues, blocks in ShowDialog and then reads Result. setValues fills the
 * dependency properties that the XAML reaches through DataContext, picks the button set before the
 * default button, positions the window and plays a system sound. The click handlers store a result
 * and close the window, and Window_Closed turns a close without any button into Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;

namespace Miviro.UniConfig
{
    public partial class MessageBoxWpf : Window
    {
        /// <summary>
        /// Win32 call that plays the system sound for a message type; beep passes it a
        /// MessageBeepCodes value cast to uint and ignores the bool it returns.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool MessageBeep(uint type);

        /// <summary>
        /// Read by Show once ShowDialog returns; only the button handlers and Window_Closed write
        /// it, through the private setter.
        /// </summary>
        public WPFMessageBoxResult Result { get; private set; }

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(MessageBoxWpf), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(MessageBoxWpf), new UIPropertyMetadata(string.Empty));
        public static readonly DependencyProperty MessageLongProperty = DependencyProperty.Register("MessageLong", typeof(string), typeof(MessageBoxWpf), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// All four button-group visibilities default to Collapsed, so no group is shown until
        /// setButtonsVisibility chooses one.
        /// </summary>
        public static readonly DependencyProperty YesNoVisibilityProperty = DependencyProperty.Register("YesNoVisibility", typeof(Visibility), typeof(MessageBoxWpf), new UIPropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty YesNoToAllVisibilityProperty = DependencyProperty.Register("YesNoToAllVisibility", typeof(Visibility), typeof(MessageBoxWpf), new UIPropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty CancelVisibilityProperty = DependencyProperty.Register("CancelVisibility", typeof(Visibility), typeof(MessageBoxWpf), new UIPropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty OkVisibilityProperty = DependencyProperty.Register("OkVisibility", typeof(Visibility), typeof(MessageBoxWpf), new UIPropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(WPFMessageBoxImage), typeof(MessageBoxWpf), new UIPropertyMetadata(WPFMessageBoxImage.None));


        /// <summary>
        /// CLR wrappers over the dependency properties; because the constructor makes the window
        /// its own DataContext, bindings without another source resolve against these.
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public string MessageLong
        {
            get { return (string)GetValue(MessageLongProperty); }
            set { SetValue(MessageLongProperty, value); }
        }

        public Visibility YesNoVisibility
        {
            get { return (Visibility)GetValue(YesNoVisibilityProperty); }
            set { SetValue(YesNoVisibilityProperty, value); }
        }

        public Visibility YesNoToAllVisibility
        {
            get { return (Visibility)GetValue(YesNoToAllVisibilityProperty); }
            set { SetValue(YesNoToAllVisibilityProperty, value); }
        }

        public Visibility CancelVisibility
        {
            get { return (Visibility)GetValue(CancelVisibilityProperty); }
            set { SetValue(CancelVisibilityProperty, value); }
        }

        public Visibility OkVisibility
        {
            get { return (Visibility)GetValue(OkVisibilityProperty); }
            set { SetValue(OkVisibilityProperty, value); }
        }

        public WPFMessageBoxImage Image
        {
            get { return (WPFMessageBoxImage)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Convenience overloads: missing arguments become an empty caption, a single OK button, no
        /// image, no default button and no owner.
        /// </summary>
        public static WPFMessageBoxResult Show(string message)
        {
            return MessageBoxWpf.Show(message, string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.None, WPFMessageBoxResult.None, null);
        }

        public static WPFMessageBoxResult Show(string message, string caption)
        {
            return MessageBoxWpf.Show(message, caption, WPFMessageBoxButtons.OK, WPFMessageBoxImage.None, WPFMessageBoxResult.None, null);
        }

        public static WPFMessageBoxResult Show(string message, string caption, WPFMessageBoxButtons buttons)
        {
            return MessageBoxWpf.Show(message, caption, buttons, WPFMessageBoxImage.None, WPFMessageBoxResult.None, null);
        }

        /// <summary>
        /// Only this overload and the full one forward longMsgAndCopyEnabled; the overload taking
        /// defaultButton uses the short-message path unless the text is longer than 2400
        /// characters.
        /// </summary>
        public static WPFMessageBoxResult Show(string message, string caption, WPFMessageBoxButtons buttons, WPFMessageBoxImage image, bool longMsgAndCopyEnabled=false)
        {
            return MessageBoxWpf.Show(message, caption, buttons, image, WPFMessageBoxResult.None, null, longMsgAndCopyEnabled);
        }

        public static WPFMessageBoxResult Show(string message, string caption, WPFMessageBoxButtons buttons, WPFMessageBoxImage image, WPFMessageBoxResult defaultButton)
        {
            return MessageBoxWpf.Show(message, caption, buttons, image, defaultButton, null);
        }

        /// <summary>
        /// ShowDialog blocks until the window closes, so Result is read only after a button handler
        /// or Window_Closed has set it; ShowActivated makes the dialog take focus when it appears.
        /// </summary>
        public static WPFMessageBoxResult Show(string message, string caption, WPFMessageBoxButtons buttons, WPFMessageBoxImage image, WPFMessageBoxResult defaultButton, Window owner, bool longMsgAndCopyEnabled=false)
        {
            MessageBoxWpf wpf = new MessageBoxWpf();
            wpf.ShowActivated = true;
            wpf.setValues(message, caption, buttons, image, defaultButton, owner, longMsgAndCopyEnabled);
            wpf.ShowDialog();

            return wpf.Result;
        }

        /// <summary>
        /// Private so instances come only from Show; InitializeComponent loads the XAML before
        /// DataContext is pointed at this window.
        /// </summary>
        private MessageBoxWpf()
        {
            InitializeComponent();
            DataContext = this;
        }

        /// <summary>
        /// Runs before ShowDialog so that WindowStartupLocation, which only affects initial
        /// placement, is already set. The message must be non-null because its Length is read.
        /// </summary>
        private void setValues(string message, string caption, WPFMessageBoxButtons buttons, WPFMessageBoxImage image, WPFMessageBoxResult defaultButton, Window owner, bool longMsgAndCopyEnabled = false)
        {
            // Either the flag or the length selects the separate long-text box: a 2401-character
            // message takes this branch even with the flag false, while a 2400-character one stays
            // in the normal box. The normal box is collapsed and MessageLong is filled instead of
            // Message.
            if (longMsgAndCopyEnabled || message.Length > 2400)
            {
                messageTextBox.Visibility = Visibility.Collapsed;
                MessageLong = message;
                messageLongTextBox.Visibility = Visibility.Visible;
            }
            else
            {
                Message = message;
            }
            
            Caption = caption;
            
            // The button set is chosen first because setDefaultButton only marks a button that is
            // currently Visible.
            setButtonsVisibility(buttons);

            setDefaultButton(defaultButton);

            // A null owner leaves Owner untouched rather than clearing it.
            if(owner != null)
            {
                Owner = owner;
            }

            // Tests the Owner property rather than the argument, so placement follows whatever
            // owner the window ended up with: centered over it when present, otherwise on the
            // screen.
            if(Owner == null)
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
            else
            {
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }
            
            Image = image;
            beep(image);
        }


        /// <summary>
        /// Marks at most one button as IsDefault, the button WPF activates on Enter. A requested
        /// button that is not Visible is skipped, so asking for Yes on an OK-only box leaves no
        /// default; None, YesToAll, NoToAll and other values set nothing.
        /// </summary>
        private void setDefaultButton(WPFMessageBoxResult defaultButton)
        {
            switch (defaultButton)
            {
                case WPFMessageBoxResult.Yes:

                    if (BtnYes.Visibility == Visibility.Visible)
                    {
                        BtnYes.IsDefault = true;
                    }
                    break;
                case WPFMessageBoxResult.No:

                    if (BtnNo.Visibility == Visibility.Visible)
                    {
                        BtnNo.IsDefault = true;
                    }

                    break;

                case WPFMessageBoxResult.Ok:

                    if (BtnOK.Visibility == Visibility.Visible)
                    {
                        BtnOK.IsDefault = true;
                    }

                    break;

                case WPFMessageBoxResult.Cancel:

                    if (BtnCancel.Visibility == Visibility.Visible)
                    {
                        BtnCancel.IsDefault = true;
                    }

                    break;
                case WPFMessageBoxResult.None:


                default:
                    break;

            }
        }
        /// <summary>
        /// Every case writes all four visibility properties, so no group from an earlier assignment
        /// stays visible. YesNoYesAllNoAllCancel is the only case that shows YesNoToAllVisibility,
        /// and None or an unknown value hides every group, leaving closing the window as the only
        /// way out.
        /// </summary>
        private void setButtonsVisibility(WPFMessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case WPFMessageBoxButtons.YesNo:

                    OkVisibility = Visibility.Collapsed;
                    YesNoVisibility = Visibility.Visible;
                    CancelVisibility = Visibility.Collapsed;
                    YesNoToAllVisibility = Visibility.Collapsed;
                    break;
                case WPFMessageBoxButtons.YesNoCancel:

                    OkVisibility = Visibility.Collapsed;
                    YesNoVisibility = Visibility.Visible;
                    CancelVisibility = Visibility.Visible;
                    YesNoToAllVisibility = Visibility.Collapsed;

                    break;
                case WPFMessageBoxButtons.OKCancel:

                    OkVisibility = Visibility.Visible;
                    YesNoVisibility = Visibility.Collapsed;
                    CancelVisibility = Visibility.Visible;
                    YesNoToAllVisibility = Visibility.Collapsed;

                    break;
                case WPFMessageBoxButtons.OK:

                    OkVisibility = Visibility.Visible;
                    YesNoVisibility = Visibility.Collapsed;
                    CancelVisibility = Visibility.Collapsed;
                    YesNoToAllVisibility = Visibility.Collapsed;

                    break;

                case WPFMessageBoxButtons.Cancel:

                    OkVisibility = Visibility.Collapsed;
                    YesNoVisibility = Visibility.Collapsed;
                    CancelVisibility = Visibility.Visible;
                    YesNoToAllVisibility = Visibility.Collapsed;

                    break;

                case WPFMessageBoxButtons.YesNoYesAllNoAllCancel:

                    OkVisibility = Visibility.Collapsed;
                    YesNoVisibility = Visibility.Visible;
                    CancelVisibility = Visibility.Visible;
                    YesNoToAllVisibility = Visibility.Visible;

                    break;

                case WPFMessageBoxButtons.None:
                default:
                    OkVisibility = Visibility.Collapsed;
                    YesNoVisibility = Visibility.Collapsed;
                    CancelVisibility = Visibility.Collapsed;
                    YesNoToAllVisibility = Visibility.Collapsed;

                    break;
            }
        }
        /// <summary>
        /// Images of the same kind share a beep code: Error and Hand give MB_ICONERROR, Information
        /// shares MB_ICONASTERISK with Asterisk, Warning shares MB_ICONEXCLAMATION with
        /// Exclamation, and None, Shield and any unlisted value fall back to MB_OK.
        /// </summary>
        private void beep(WPFMessageBoxImage image)
        {
            MessageBeepCodes beepCode;

            switch (image)
            {
                case WPFMessageBoxImage.None:
                    beepCode = MessageBeepCodes.MB_OK;
                    break;
                case WPFMessageBoxImage.Error:
                    beepCode = MessageBeepCodes.MB_ICONERROR;
                    break;
                case WPFMessageBoxImage.Asterisk:
                    beepCode = MessageBeepCodes.MB_ICONASTERISK;
                    break;
                case WPFMessageBoxImage.Exclamation:
                    beepCode = MessageBeepCodes.MB_ICONEXCLAMATION;
                    break;
                case WPFMessageBoxImage.Hand:
                    beepCode = MessageBeepCodes.MB_ICONERROR;
                    break;
                case WPFMessageBoxImage.Information:
                    beepCode = MessageBeepCodes.MB_ICONASTERISK;
                    break;
                case WPFMessageBoxImage.Question:
                    beepCode = MessageBeepCodes.MB_ICONQUESTION;
                    break;
                case WPFMessageBoxImage.Shield:
                    beepCode = MessageBeepCodes.MB_OK;
                    break;
                case WPFMessageBoxImage.Warning:
                    beepCode = MessageBeepCodes.MB_ICONEXCLAMATION;
                    break;
                default:
                    beepCode = MessageBeepCodes.MB_OK;
                    break;
            }

            MessageBeep((uint)beepCode);
        }

        /// <summary>
        /// Each button handler records its result before Close, so Window_Closed, which runs as the
        /// window closes, finds a value other than None and keeps it.
        /// </summary>
        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            Result = WPFMessageBoxResult.Yes;
            Close();
        }
        private void BtnNo_Click(object sender, RoutedEventArgs e)
        {
            Result = WPFMessageBoxResult.No;
            Close();
        }
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            Result = WPFMessageBoxResult.Ok;
            Close();
        }
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = WPFMessageBoxResult.Cancel;
            Close();
        }
        private void BtnYesToAll_Click(object sender, RoutedEventArgs e)
        {
            Result = WPFMessageBoxResult.YesToAll;
            Close();
        }
        private void BtnNoToAll_Click(object sender, RoutedEventArgs e)
        {
            Result = WPFMessageBoxResult.NoToAll;
            Close();
        }
        /// <summary>
        /// Also runs when the window is closed without a button, for example from the title bar;
        /// Result is then still None and becomes Cancel, so Show returns Cancel for such a close.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (Result == WPFMessageBoxResult.None)
            {
                Result = WPFMessageBoxResult.Cancel;
            }
        }
    }
}
