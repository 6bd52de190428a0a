/*
 * Holds the single engine object that AdvanceSettings and ComputerMpeg1Addon share through its
 * static field.
 */
namespace ExportComputerMpeg1AddonDll
{
    using ExportComputerMpeg1AddonLib;

    class SaveEngine
    {
        public SaveEngine()
        {
        }
        static public MVExportComputerMpeg1Addon m_ExportComputerMpeg1Engine = new MVExportComputerMpeg1Addon();
    }
}
