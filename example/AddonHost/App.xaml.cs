using System.Windows;

namespace AddonHost
{
    public partial class App : Application
    {
        /// <summary>
        /// The media files named on the command line go to the host window.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new HostWindow(e.Args).Show();
        }
    }
}
