/*
 * Holds one static export engine object, created by a static field initializer, that
 * AdvanceSettings and ComputerAVIAddon both read and change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Toolbox;

namespace ExportComputerAVIAddonDll
{
    class SaveEngine
    {
        public static ExportComputerAVIAddonLib.MVExportComputerAVIAddon m_ExportComputerAVIEngine = new ExportComputerAVIAddonLib.MVExportComputerAVIAddonClass();

    }

}
