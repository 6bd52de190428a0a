// Stand-in for the host program's native MPEG-2 export engine (see ExportEngine.cs); it encodes nothing.
using Stubs;

namespace ExportComputerMpeg2AddonLib
{
    public class MVExportComputerMpeg2Addon : ExportEngine
    {
        public MVExportComputerMpeg2Addon()
            : base("ExportComputerMpeg2Addon", ".mpg", 720, 480, 1280, 720, 29.97f, 0.5f, 48000, 7)
        {
            m_VideoSizes = AddSizeList(new uint[] { 720, 720, 1280, 1920 }, new uint[] { 480, 576, 720, 1080 }, new float[] { 29.97f, 25, 29.97f, 29.97f }, 2);
        }
    }

    public class MVExportComputerMpeg2AddonClass : MVExportComputerMpeg2Addon
    {
    }
}
