using System.Windows;

namespace UniConfig
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application
    {
    }
}
