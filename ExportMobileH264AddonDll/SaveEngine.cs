/*
 * Holds one static engine instance, created when the class is first used, which both the dialog
 * and the control read and write.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Toolbox;

namespace ExportMobileH264AddonDll
{
    class SaveEngine
    {
        public SaveEngine()
        {
        }

        public static ExportMobileH264AddonLib.MVExportMobileH264Addon m_ExportMobileH264Engine = new ExportMobileH264AddonLib.MVExportMobileH264AddonClass();
    }
}
