/*
 * Holds a single static export engine object that both the dialog and the add-on control use.
 */
namespace ExportMobileMp4AddonDll
{
    class SaveEngine
    {
        public SaveEngine()
        {
        }
        public static ExportMobileMp4AddonLib.MVExportMobileMp4Addon m_ExportMobileMp4Engine
            = new ExportMobileMp4AddonLib.MVExportMobileMp4AddonClass();
    }
}
