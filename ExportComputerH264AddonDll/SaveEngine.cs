/*
 * Holds the single static engine instance that both the dialog and the addon control call.
 */
using ExportComputerH264AddonLib;

namespace ExportComputerH264AddonDll
{
    class SaveEngine
    {
        public SaveEngine()
        {
        }
        public static MVExportComputerH264Addon m_ExportComputerH264Engine = new MVExportComputerH264AddonClass();
    }
}
