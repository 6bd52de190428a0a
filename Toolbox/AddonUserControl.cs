using System;
using System.Windows.Controls;

namespace Toolbox
{
    /// <summary>
    /// Base of the export panels that the host loads. A panel calls OnSettingsUpdated after its
    /// advanced settings change, and the host, subscribed to SettingsUpdated, reads the estimate
    /// again.
    /// </summary>
    public class AddonUserControl : UserControl
    {
        public event EventHandler SettingsUpdated;

        protected virtual void OnSettingsUpdated(EventArgs e)
        {
            EventHandler handler = SettingsUpdated;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
