// Stand-in for the host program's native MP4 export engine (see ExportEngine.cs); it encodes nothing.
using Stubs;

namespace ExportComputerMp4AddonLib
{
    public class MVExportComputerMp4Addon : ExportEngine
    {
        /// <summary>
        /// The default sizes are the ones the Default button of the panel's settings window picks,
        /// at 30 fps.
        /// </summary>
        public MVExportComputerMp4Addon()
            : base("ExportComputerMp4Addon", ".mp4", 640, 480, 640, 360, 30, 0.15f, 44100, 11)
        {
        }
    }
}
