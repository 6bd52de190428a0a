// Stand-in for the host program's native H.264 export engine (see ExportEngine.cs); it encodes nothing.
using Microsoft.Win32;
using Stubs;

namespace ExportComputerH264AddonLib
{
    public class MVExportComputerH264Addon : ExportEngine
    {
        public MVExportComputerH264Addon()
            : base("ExportComputerH264Addon", ".mp4", 640, 480, 1280, 720, 30, 0.1f, 44100, 11)
        {
            m_VideoSizes = AddSizeList(new uint[] { 640, 1280, 1920 }, new uint[] { 360, 720, 1080 }, new float[] { 30, 30, 30 }, 1);
        }

        /// <summary>
        /// Whether QuickTime, a 32-bit program, is installed on this machine.
        /// </summary>
        public bool IsQTExist()
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Apple Computer, Inc.\QuickTime"))
            {
                return key != null;
            }
        }

        public void SetSupportFormat(uint uSupportFormat)
        {
            m_Flags["SupportFormat"] = uSupportFormat;
        }

        public void SetHardwareAcceleration(uint uHardwareAcceleration)
        {
            m_Flags["HardwareAcceleration"] = uHardwareAcceleration;
        }
    }

    public class MVExportComputerH264AddonClass : MVExportComputerH264Addon
    {
    }
}
