// Stand-in for the host program's native AVI export engine (see ExportEngine.cs); it encodes nothing.
using Stubs;

namespace ExportComputerAVIAddonLib
{
    public class MVExportComputerAVIAddon : ExportEngine
    {
        public MVExportComputerAVIAddon()
            : base("ExportComputerAVIAddon", ".avi", 640, 480, 1280, 720, 29.97f, 3, 44100, 1)
        {
            m_VideoSizes = AddSizeList(new uint[] { 640, 854, 1280, 1920 }, new uint[] { 360, 480, 720, 1080 }, null, 2);
            float[] frameRates = { 15, 24, 25, 29.97f, 30 };
            m_VideoFrameRates = AddList("VideoFrameRate", Texts(frameRates), 3, i => m_fFrameRate = frameRates[i]);
            float[] bitsPerPixel = { 3, 24 };
            m_VideoCompressors = AddList("VideoCompressor", new[] { "Motion JPEG", "Uncompressed" }, 0, i => m_fVideoBitsPerPixel = bitsPerPixel[i]);
            uint[] sampleRates = { 22050, 44100, 48000 };
            m_AudioSampleRates = AddList("AudioSampleRate", Texts(sampleRates), 1, i => m_nSampleRate = sampleRates[i]);
        }

        public void GetAudioSampleRateCount(out uint nCount)
        {
            nCount = m_AudioSampleRates.Count;
        }

        public void GetAudioSampleRateAt(uint nIndex, out string sItem)
        {
            sItem = m_AudioSampleRates.Items[nIndex];
        }

        public void GetSelectedAudioSampleRate(out uint nIndex)
        {
            nIndex = m_AudioSampleRates.Selected;
        }

        public void SetSelectedAudioSampleRate(uint nIndex)
        {
            m_AudioSampleRates.Select(nIndex);
        }

        public void GetDefaultSelectedAudioSampleRate(out uint nIndex)
        {
            nIndex = m_AudioSampleRates.Default;
        }
    }

    public class MVExportComputerAVIAddonClass : MVExportComputerAVIAddon
    {
    }
}
