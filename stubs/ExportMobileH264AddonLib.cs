// Stand-in for the host program's native mobile H.264 export engine (see ExportEngine.cs); it encodes nothing.
using Stubs;

namespace ExportMobileH264AddonLib
{
    public class MVExportMobileH264Addon : ExportEngine
    {
        /// <summary>
        /// The default sizes are the ones the Default button of the panel's settings window picks,
        /// at 30 fps.
        /// </summary>
        public MVExportMobileH264Addon()
            : base("ExportMobileH264Addon", ".mp4", 640, 480, 640, 360, 30, 0.1f, 44100, 11)
        {
        }
    }

    public class MVExportMobileH264AddonClass : MVExportMobileH264Addon
    {
    }
}
