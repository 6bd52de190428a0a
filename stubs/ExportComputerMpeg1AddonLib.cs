// Stand-in for the host program's native MPEG-1 export engine (see ExportEngine.cs); it encodes nothing.
using Stubs;

namespace ExportComputerMpeg1AddonLib
{
    public class MVExportComputerMpeg1Addon : ExportEngine
    {
        public MVExportComputerMpeg1Addon()
            : base("ExportComputerMpeg1Addon", ".mpg", 352, 240, 640, 360, 29.97f, 0.45f, 44100, 6.3f)
        {
            m_VideoSizes = AddSizeList(new uint[] { 352, 352, 640 }, new uint[] { 240, 288, 360 }, new float[] { 29.97f, 25, 29.97f }, 2);
        }
    }
}
