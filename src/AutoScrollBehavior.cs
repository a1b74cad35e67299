/*
 * Attached bool property for a ScrollViewer that keeps its view at the end. Setting it true
 * subscribes a ScrollChanged handler and jumps to the end at once. Setting it false unsubscribes
 * the handler. While subscribed, any change in content height scrolls to the bottom, so growing
 * content stays in view.
 */
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig {
    public static class AutoScrollBehavior {
        public static readonly DependencyProperty AutoScrollProperty =
            DependencyProperty.RegisterAttached("AutoScroll", typeof(bool),
                typeof(AutoScrollBehavior), new PropertyMetadata(false, AutoScrollPropertyChanged));

        public static void AutoScrollPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            ScrollViewer scrollViewer = obj as ScrollViewer;
            // Only a ScrollViewer is handled; on any other element the value is stored but does
            // nothing.
            if (scrollViewer != null && (bool)args.NewValue) {
                scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
                scrollViewer.ScrollToEnd();
            }
            else if (scrollViewer != null) {
                scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
            }
        }

        private static void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e) {
            // Only a change in content height triggers the jump, so a user can scroll up freely
            // until new content arrives.
            if (e.ExtentHeightChange != 0) {
                var scroll = sender as ScrollViewer;
                scroll?.ScrollToBottom();
            }
        }

        public static bool GetAutoScroll(DependencyObject obj) {
            return (bool)obj.GetValue(AutoScrollProperty);
        }

        public static void SetAutoScroll(DependencyObject obj, bool value) {
            obj.SetValue(AutoScrollProperty, value);
        }

    }
}
