/*
 * Restricts a TextBox to integer text within an inclusive MinValue..MaxValue range.
 * OnPreviewTextInput lets through only digits and a single leading minus when MinValue is
 * negative, pastes are checked against the clipboard text, and the Up/Down keys or Ctrl+wheel step
 * the value by one. OnTextChanged is the final check: it fills empty text with 0, clamps parsed
 * values to the bounds and strips added text that does not parse. The coerce callbacks keep
 * MaxValue no lower than MinValue and MinValue no higher than MaxValue.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Miviro.UniConfig
{
    public class NumberTextBox : TextBox
    {
        /// <summary>
        /// Defaults to Int32.MaxValue; CoerceMaxReading raises a value below MinValue up to
        /// MinValue, and OnMaxReadingChanged re-coerces MinValue so the pair stays ordered.
        /// Example: with MinValue 10, setting MaxValue to 5 gives an effective 10.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(Int32), typeof(NumberTextBox),
                                                                        new FrameworkPropertyMetadata(Int32.MaxValue, FrameworkPropertyMetadataOptions.AffectsMeasure,
                                                                                                      new PropertyChangedCallback(OnMaxReadingChanged),
                                                                                                      new CoerceValueCallback(CoerceMaxReading)));

        /// <summary>
        /// Defaults to 0, so negative text and the minus key are refused until MinValue is set
        /// below zero; CoerceMin caps it at MaxValue.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(Int32), typeof(NumberTextBox),
                                                                        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsMeasure,
                                                                                                      new PropertyChangedCallback(OnMinChanged),
                                                                                                      new CoerceValueCallback(CoerceMin)));

        #region MaxValue property

        public int MaxValue
        {
            get { return (Int32)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        private static void OnCurrentReadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(NumberTextBox.MinValueProperty);
            d.CoerceValue(NumberTextBox.MaxValueProperty);
            d.SetValue(TextProperty, e.NewValue.ToString());
        }

        private static void OnMaxReadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(NumberTextBox.MinValueProperty);
        }

        private static object CoerceCurrentReading(DependencyObject d, Object value)
        {
            NumberTextBox numericTextBox = (NumberTextBox)d;
            Int32 current = (Int32)value;
            if (current < numericTextBox.MinValue)
            {
                current = numericTextBox.MinValue;
            }
            if (current > numericTextBox.MaxValue)
            {
                current = numericTextBox.MaxValue;
            }
            return current;
        }

        private static object CoerceMaxReading(DependencyObject d, Object value)
        {
            NumberTextBox numericTextBox = (NumberTextBox)d;
            Int32 max = (Int32)value;
            if (max < numericTextBox.MinValue)
            {
                max = numericTextBox.MinValue;
            }
            return max;
        }
        #endregion

        #region MinValue property

        public int MinValue
        {
            get { return (Int32)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        private static void OnMinChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(NumberTextBox.MaxValueProperty);
        }

        private static object CoerceMin(DependencyObject d, Object value)
        {
            NumberTextBox numericTextBox = (NumberTextBox)d;
            Int32 min = (Int32)value;
            if (min > numericTextBox.MaxValue)
            {
                min = numericTextBox.MaxValue;
            }
            return min;
        }
        #endregion

        #region Ctor

        /// <summary>
        /// Registers OnPaste for this box's paste command; the finalizer removes the same handler.
        /// </summary>
        public NumberTextBox() : base()
        {
            DataObject.AddPastingHandler(this, this.OnPaste);
        }

        ~NumberTextBox()
        {
            DataObject.RemovePastingHandler(this, this.OnPaste);
        }
        #endregion Ctor

        #region Overrides

        /// <summary>
        /// Checks the clipboard's Unicode text rather than e.DataObject and cancels the paste when
        /// that text is empty or not a whole int, so "12a" or "1.5" is refused while "-7" passes
        /// here and is then clamped by OnTextChanged.
        /// </summary>
        private void OnPaste(Object sender, DataObjectPastingEventArgs e)
        {
            String strText = Clipboard.GetText(TextDataFormat.UnicodeText);
            int result;

            if (string.IsNullOrEmpty(strText) || (int.TryParse(strText, out result) == false))
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Acts only with Ctrl held: it adds or subtracts one according to the wheel direction,
        /// whatever the delta size, and leaves the range limits to OnTextChanged. The event is
        /// marked handled even when the text does not parse, so it goes no further.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                int val;
                if (int.TryParse(this.Text, out val) == true)
                {
                    if (e.Delta > 0)
                    {
                        val++;
                    }
                    else
                    {
                        val--;
                    }
                    this.Text = val.ToString();
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Up and Down step by one but stop at the bounds themselves: with MaxValue 10 and text
        /// "10", Up leaves the text as it is. The key is not marked handled, so the TextBox still
        /// receives it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            int val;

            if (e.Key == Key.Up)
            {
                if (int.TryParse(this.Text, out val) == true)
                {
                    if (val < MaxValue)
                    {
                        val++;
                        this.Text = val.ToString();
                    }
                }
            }

            if (e.Key == Key.Down)
            {
                if (int.TryParse(this.Text, out val) == true)
                {
                    if (val > MinValue)
                    {
                        val--;
                        this.Text = val.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Caret position saved when a minus is forced to the front; OnTextChanged adds it back and
        /// then sets it to -1, meaning nothing is pending.
        /// </summary>
        private int carretPos;

        /// <summary>
        /// A composition that parses as an int goes to the base. A minus is allowed only once and
        /// only when MinValue is negative, and moving the caret to 0 first puts it at the front.
        /// Anything else is marked handled and dropped.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            int num;
            if (int.TryParse(e.Text, out num) == true)
            {
                base.OnPreviewTextInput(e);
                return;
            }

            if (e.Text == "-" && !this.Text.Contains("-") && this.MinValue < 0)
            {
                this.carretPos = this.CaretIndex;
                this.CaretIndex = 0;
                base.OnPreviewTextInput(e);
                return;
            }
            e.Handled = true;
        }

        private void textChanged()
        {

        }

        /// <summary>
        /// Does nothing until IsInitialized. Assigning Text inside this method raises it again, and
        /// that nested call sees the corrected text.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (this.IsInitialized)
            {
                // Restores the caret after a forced leading minus: "123" with the caret at 3
                // becomes "-123" with the caret at 1, and adding the saved 3 moves it to 4, behind
                // the same digit as before.
                if (this.carretPos > -1)
                {
                    this.CaretIndex = this.CaretIndex + this.carretPos;
                    this.carretPos = -1;
                }

                // Empty text becomes "0" and is selected, so the next digit typed replaces it
                // instead of being appended.
                if (string.IsNullOrEmpty(this.Text))
                {
                    this.Text = "0";
                    this.Select(0, 1);
                }

                int current;
                if (int.TryParse(this.Text, out current))
                {
                    // An out-of-range value is replaced by the bound's text, and the caret stays
                    // put unless it would be past the end. Example: MaxValue 100 and text "1000"
                    // with the caret at 4 gives "100" with the caret at 3.
                    if (current > this.MaxValue)
                    {
                        String maxStr = this.MaxValue.ToString();
                        if (this.CaretIndex > maxStr.Length)
                        {
                            this.Text = maxStr;
                            this.CaretIndex = maxStr.Length;
                        }
                        else
                        {
                            int lastCareIndex = this.CaretIndex;
                            this.Text = maxStr;
                            this.CaretIndex = lastCareIndex;
                        }
                    }
                    else if (current < this.MinValue)
                    {
                        String minStr = this.MinValue.ToString();
                        if (this.CaretIndex > minStr.Length)
                        {
                            this.Text = minStr;
                            this.CaretIndex = minStr.Length;
                        }
                        else
                        {
                            int lastCareIndex = this.CaretIndex;
                            this.Text = minStr;
                            this.CaretIndex = lastCareIndex;
                        }
                    }
                }
                else
                {
                    // For text that does not parse, each added range is removed and the caret
                    // moves back by its length, never below 0. Example: "999999999" plus a typed 9
                    // overflows int, so the 9 is removed and the caret goes back one place.
                    int lastCaretIndex = this.CaretIndex;
                    foreach (TextChange change in e.Changes)
                    {
                        if (change.AddedLength > 0)
                        {
                            this.Text = this.Text.Remove(change.Offset, change.AddedLength);
                            lastCaretIndex -= change.AddedLength;
                        }
                    }
                    this.CaretIndex = Math.Max(0, lastCaretIndex);
                }
            }

            base.OnTextChanged(e);
        }
        #endregion
    }
}
