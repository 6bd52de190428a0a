// Stand-in for the host program's native mobile MP4 export engine (see ExportEngine.cs); it encodes nothing.
using Stubs;

namespace ExportMobileMp4AddonLib
{
    public class MVExportMobileMp4Addon : ExportEngine
    {
        /// <summary>
        /// The default sizes are the ones the Default button of the panel's settings window picks,
        /// at 30 fps.
        /// </summary>
        public MVExportMobileMp4Addon()
            : base("ExportMobileMp4Addon", ".mp4", 640, 480, 640, 360, 30, 0.15f, 44100, 11)
        {
        }
    }

    public class MVExportMobileMp4AddonClass : MVExportMobileMp4Addon
    {
    }
}
