using System.Windows;

namespace Toolbox
{
    /// <summary>
    /// Base of the host's dialog windows: the settings, sign-in, sign-up and upload windows. The
    /// panels look it up as the owner of their settings window.
    /// </summary>
    public class Dialog : Window
    {
    }
}
