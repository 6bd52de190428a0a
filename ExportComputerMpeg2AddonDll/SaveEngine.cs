/*
 * Holds one static engine instance, created on first use of the class and shared by the addon
 * control and the settings dialog.
 */
namespace ExportComputerMpeg2AddonDll
{
	/// <summary>
	/// Summary description for SaveEngine.
	/// </summary>
	internal class SaveEngine
	{
        public SaveEngine()
        {

        }

		public static ExportComputerMpeg2AddonLib.MVExportComputerMpeg2Addon m_ExportComputerMpeg2Engine =
            new ExportComputerMpeg2AddonLib.MVExportComputerMpeg2AddonClass();
	}
}
