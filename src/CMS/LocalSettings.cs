namespace Miviro.UniConfig.CMS
{
    /// <summary>
    /// What the main window remembers between runs: the last device (its display text), its port and
    /// the firmware delay.
    /// </summary>
    public class LocalSettings
    {
        public string DefaultDevice { get; set; }
        public string DefaultComPort { get; set; }
        public int DefaultFlashFwCommunicationDelayMS { get; set; }
    }
}
