/*
 * Dialog for choosing a serial COM port and a baud rate for device communication. The constructor
 * fills the port and baud-rate lists and the delay before InitializeComponent, then makes the
 * window its own DataContext so the XAML bindings read them. It then preselects the values passed
 * in, falling back to the first list entry when a value is not in its list. The caller reads
 * SelectedCom, SelectedBaudRate and DefaultFlashFwCommunicationDelayMS after ShowDialog returns
 * the DialogResult set by OK or Cancel.
 */
namespace Miviro.UniConfig
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public partial class SetCommParamsWin
    {
        public SetCommParamsWin(string comm, string baudRate, bool fixedBaudRate, int defaultFlashFwCommunicationDelayMS)
        {
            // Keeps only names whose first three letters are "COM" in any letter case.
            this.SerialCOMPorts =
                System.IO.Ports.SerialPort.GetPortNames().Where(x => x.Substring(0, 3).ToUpper() == "COM").ToList
                    ();

            // Keying by the numeric suffix sorts ports numerically, so COM2 comes before COM10,
            // where a plain string sort would reverse them. A name with a non-numeric suffix fails
            // TryParse and is dropped. Two names with the same number would make Add throw
            // ArgumentException.
            var orderedPorts = new SortedDictionary<int, string>();
            if (this.SerialCOMPorts != null)
            {
                foreach (var serialCOMPort in this.SerialCOMPorts)
                {
                    var number = 0;
                    if (int.TryParse(serialCOMPort.Remove(0, 3), out number))
                    {
                        orderedPorts.Add(number, serialCOMPort);
                    }
                }
            }

            // The list is replaced by the sorted, filtered ports before any binding reads it.
            this.SerialCOMPorts = orderedPorts.Values.ToList();
            this.SupportedBaudRates = Enums.SupportedBaudRates;
            this.DefaultFlashFwCommunicationDelayMS = defaultFlashFwCommunicationDelayMS;

            this.InitializeComponent();

            this.MainGrid.DataContext = this;

            this.BtnOk.IsDefault = true;

            // Example: with ports COM1 and COM3 and comm "COM7", the exact match finds nothing, so
            // COM1 is selected. With no ports at all, SelectedCom stays null.
            if (this.SerialCOMPorts.Count > 0)
            {
                this.SelectedCom = this.SerialCOMPorts.FirstOrDefault(x => x == comm);
                if (this.SelectedCom == null)
                {
                    this.SelectedCom = this.SerialCOMPorts[0];
                }
            }

            if (this.SupportedBaudRates.Count > 0)
            {
                // The match is an exact string comparison against the entries of
                // Enums.SupportedBaudRates.
                this.SelectedBaudRate = this.SupportedBaudRates.FirstOrDefault(x => x == baudRate);
                if (this.SelectedBaudRate == null)
                {
                    this.SelectedBaudRate = this.SupportedBaudRates[0];
                }
            }

            // With a fixed baud rate the combo is only disabled. SelectedBaudRate still holds the
            // preselected value and is returned to the caller.
            this.baudRateCombo.IsEnabled = !fixedBaudRate;
        }

        public static readonly DependencyProperty SelectedComProperty =
            DependencyProperty.Register(
                "SelectedCom",
                typeof(string),
                typeof(SetCommParamsWin),
                new UIPropertyMetadata(null));

        public string SelectedCom
        {
            get
            {
                return (string)this.GetValue(SelectedComProperty);
            }
            set
            {
                this.SetValue(SelectedComProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedBaudRateProperty =
            DependencyProperty.Register(
                "SelectedBaudRate",
                typeof(string),
                typeof(SetCommParamsWin),
                new UIPropertyMetadata(null));

        public string SelectedBaudRate
        {
            get
            {
                return (string)this.GetValue(SelectedBaudRateProperty);
            }
            set
            {
                this.SetValue(SelectedBaudRateProperty, value);
            }
        }

        /// <summary>
        /// The metadata default of 50 ms is overwritten in the constructor by the value passed in.
        /// </summary>
        public static readonly DependencyProperty DefaultFlashFwCommunicationDelayMSProperty =
            DependencyProperty.Register(
                "DefaultFlashFwCommunicationDelayMS",
                typeof(int),
                typeof(SetCommParamsWin),
                new UIPropertyMetadata(50));

        public int DefaultFlashFwCommunicationDelayMS
        {
            get
            {
                return (int)this.GetValue(DefaultFlashFwCommunicationDelayMSProperty);
            }
            set
            {
                this.SetValue(DefaultFlashFwCommunicationDelayMSProperty, value);
            }
        }

        public List<string> SerialCOMPorts { get; set; }

        public List<string> SupportedBaudRates { get; set; }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns this true to the caller, which then reads the selected values.
            this.DialogResult = true;
            this.Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
