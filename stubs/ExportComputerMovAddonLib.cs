// Stand-in for the host program's native QuickTime movie export engine (see ExportEngine.cs); it
// encodes nothing.
using Stubs;

namespace ExportComputerMovAddonLib
{
    public class MVExportComputerMovAddon : ExportEngine
    {
        private readonly SettingList m_AudioCompressors;

        public MVExportComputerMovAddon()
            : base("ExportComputerMovAddon", ".mov", 640, 480, 1280, 720, 29.97f, 0.1f, 48000, 11)
        {
            float[] bitsPerPixel = { 0.1f, 0.15f, 1.5f };
            m_VideoCompressors = AddList("VideoCompressor", new[] { "H.264", "MPEG-4 Video", "Photo - JPEG" }, 0, i => m_fVideoBitsPerPixel = bitsPerPixel[i]);
            m_VideoSizes = AddSizeList(new uint[] { 640, 1280, 1920 }, new uint[] { 360, 720, 1080 }, null, 1);
            float[] frameRates = { 15, 24, 25, 29.97f, 30 };
            m_VideoFrameRates = AddList("VideoFrameRate", Texts(frameRates), 3, i => m_fFrameRate = frameRates[i]);
            float[] audioCompressions = { 11, 1 };
            m_AudioCompressors = AddList("AudioCompressor", new[] { "AAC", "Linear PCM" }, 0, i => m_fAudioCompression = audioCompressions[i]);
            uint[] sampleRates = { 44100, 48000 };
            m_AudioSampleRates = AddList("AudioSampleRate", Texts(sampleRates), 1, i => m_nSampleRate = sampleRates[i]);
        }

        public void SetLanguage(string sLanguage)
        {
            m_Flags["Language"] = sLanguage;
        }

        public void GetAudioCompressorCount(out uint nCount)
        {
            nCount = m_AudioCompressors.Count;
        }

        public void GetAudioCompressorAt(uint nIndex, out string sItem)
        {
            sItem = m_AudioCompressors.Items[nIndex];
        }

        public void GetSelectedAudioCompressor(out uint nIndex)
        {
            nIndex = m_AudioCompressors.Selected;
        }

        public void SetSelectedAudioCompressor(uint nIndex)
        {
            m_AudioCompressors.Select(nIndex);
        }

        public void GetDefaultSelectedAudioCompressor(out uint nIndex)
        {
            nIndex = m_AudioCompressors.Default;
        }

        public void GetAudioFormatSampleRateCount(out uint nCount)
        {
            nCount = m_AudioSampleRates.Count;
        }

        public void GetAudioFormatSampleRateAt(uint nIndex, out string sItem)
        {
            sItem = m_AudioSampleRates.Items[nIndex];
        }

        public void GetSelectedAudioFormatSampleRate(out uint nIndex)
        {
            nIndex = m_AudioSampleRates.Selected;
        }

        public void SetSelectedAudioFormatSampleRate(uint nIndex)
        {
            m_AudioSampleRates.Select(nIndex);
        }

        public void GetDefaultSelectedAudioFormatSampleRate(out uint nIndex)
        {
            nIndex = m_AudioSampleRates.Default;
        }
    }

    public class MVExportComputerMovAddonClass : MVExportComputerMovAddon
    {
    }
}
