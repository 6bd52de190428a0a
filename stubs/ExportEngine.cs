// Stand-in for the host program's native COM export engines, which encode the movie and are not in
// the tree. It holds a format's settings and the lists its settings dialog shows, estimates the
// file size, and writes the settings file that the host hands to its writer; it encodes nothing.
// ExportComputerAVIAddonLib.cs and the other library files beside it give each engine its values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Stubs
{
    /// <summary>
    /// One list of a settings dialog: display strings with a selected and a default index.
    /// Selecting an entry sets the format values it stands for.
    /// </summary>
    internal class SettingList
    {
        public readonly string Name;
        public readonly string[] Items;
        public readonly uint Default;
        public uint Selected;
        /// <summary>
        /// The selection that SaveAdvancedSetting kept; null until then.
        /// </summary>
        public uint? Kept;
        private readonly Action<uint> m_Apply;

        public SettingList(string sName, string[] items, uint nDefault, Action<uint> apply)
        {
            Name = sName;
            Items = items;
            Default = nDefault;
            m_Apply = apply;
            Select(nDefault);
        }

        public uint Count
        {
            get { return (uint)Items.Length; }
        }

        public void Select(uint nIndex)
        {
            Selected = nIndex;
            m_Apply(nIndex);
        }
    }

    /// <summary>
    /// The settings and calls that the export engines share.
    /// </summary>
    public abstract class ExportEngine
    {
        internal uint m_nAspectRatioType;
        internal uint m_nWidth;
        internal uint m_nHeight;
        internal float m_fFrameRate;
        internal uint m_nSampleRate;
        internal uint m_nChannel = 2;
        internal uint m_nSampleSize = 16;
        /// <summary>
        /// Seconds, as the host gives them.
        /// </summary>
        internal float m_fTotalDuration;
        /// <summary>
        /// Bits per pixel of the compressed video, for the estimate.
        /// </summary>
        internal float m_fVideoBitsPerPixel;
        /// <summary>
        /// How many times smaller than PCM the compressed audio is, for the estimate.
        /// </summary>
        internal float m_fAudioCompression;
        /// <summary>
        /// Flags handed in by the panel, written into the settings file.
        /// </summary>
        internal readonly SortedDictionary<string, object> m_Flags = new SortedDictionary<string, object>();
        internal SettingList m_VideoSizes;
        internal SettingList m_VideoFrameRates;
        internal SettingList m_VideoCompressors;
        internal SettingList m_AudioSampleRates;
        private readonly List<SettingList> m_Lists = new List<SettingList>();
        private readonly string m_sName;
        private readonly string m_sExtension;
        private readonly uint m_nDefaultWidth43;
        private readonly uint m_nDefaultHeight43;
        private readonly uint m_nDefaultWidth169;
        private readonly uint m_nDefaultHeight169;

        /// <summary>
        /// The engine starts with the 16:9 default size and the format given; the lists that a
        /// library adds then select their defaults.
        /// </summary>
        protected ExportEngine(string sName, string sExtension, uint nWidth43, uint nHeight43, uint nWidth169, uint nHeight169,
            float fFrameRate, float fVideoBitsPerPixel, uint nSampleRate, float fAudioCompression)
        {
            m_sName = sName;
            m_sExtension = sExtension;
            m_nDefaultWidth43 = nWidth43;
            m_nDefaultHeight43 = nHeight43;
            m_nDefaultWidth169 = nWidth169;
            m_nDefaultHeight169 = nHeight169;
            m_nWidth = nWidth169;
            m_nHeight = nHeight169;
            m_fFrameRate = fFrameRate;
            m_fVideoBitsPerPixel = fVideoBitsPerPixel;
            m_nSampleRate = nSampleRate;
            m_fAudioCompression = fAudioCompression;
        }

        internal SettingList AddList(string sName, string[] items, uint nDefault, Action<uint> apply)
        {
            SettingList list = new SettingList(sName, items, nDefault, apply);
            m_Lists.Add(list);
            return list;
        }

        /// <summary>
        /// Frame sizes shown as "W x H", or as "W x H, R fps" where rates are given.
        /// </summary>
        internal SettingList AddSizeList(uint[] widths, uint[] heights, float[] rates, uint nDefault)
        {
            string[] items = new string[widths.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = widths[i] + " x " + heights[i];
                if (rates != null)
                {
                    items[i] += ", " + rates[i].ToString(CultureInfo.InvariantCulture) + " fps";
                }
            }
            return AddList("VideoSize", items, nDefault, i =>
            {
                m_nWidth = widths[i];
                m_nHeight = heights[i];
                if (rates != null)
                {
                    m_fFrameRate = rates[i];
                }
            });
        }

        internal static string[] Texts<T>(T[] values) where T : IFormattable
        {
            return Array.ConvertAll(values, v => v.ToString(null, CultureInfo.InvariantCulture));
        }

        public void SetAspectRatioType(uint nType)
        {
            m_nAspectRatioType = nType;
        }

        public void GetDefaultWidth43(out uint nWidth)
        {
            nWidth = m_nDefaultWidth43;
        }

        public void GetDefaultHeight43(out uint nHeight)
        {
            nHeight = m_nDefaultHeight43;
        }

        public void GetDefaultWidth169(out uint nWidth)
        {
            nWidth = m_nDefaultWidth169;
        }

        public void GetDefaultHeight169(out uint nHeight)
        {
            nHeight = m_nDefaultHeight169;
        }

        public void SetVideoFormatWidth(uint nWidth)
        {
            m_nWidth = nWidth;
        }

        public void SetVideoFormatHeight(uint nHeight)
        {
            m_nHeight = nHeight;
        }

        public void SetVideoFormatFrameRate(float fFrameRate)
        {
            m_fFrameRate = fFrameRate;
        }

        public void GetVideoFormatWidth(out uint nWidth)
        {
            nWidth = m_nWidth;
        }

        public void GetVideoFormatHeight(out uint nHeight)
        {
            nHeight = m_nHeight;
        }

        public void GetVideoFormatFrameRate(out float fFrameRate)
        {
            fFrameRate = m_fFrameRate;
        }

        public void GetAudioFormatSampleRate(out uint nSampleRate)
        {
            nSampleRate = m_nSampleRate;
        }

        public void GetAudioFormatChannel(out uint nChannel)
        {
            nChannel = m_nChannel;
        }

        public void GetAudioFormatSampleSize(out uint nSampleSize)
        {
            nSampleSize = m_nSampleSize;
        }

        public void SetTotalTalmedorDuration(float fDur)
        {
            m_fTotalDuration = fDur;
        }

        /// <summary>
        /// The estimated file size in megabytes (1 MB = 1,048,576 bytes), from the duration in
        /// seconds and the current frame size, frame rate, compression and audio format.
        /// </summary>
        public void GetEstimateFileSize(out float fSize)
        {
            double dVideoBytesPerSecond = (double)m_nWidth * m_nHeight * m_fFrameRate * m_fVideoBitsPerPixel / 8;
            double dAudioBytesPerSecond = (double)m_nSampleRate * m_nChannel * m_nSampleSize / 8 / m_fAudioCompression;
            fSize = (float)((dVideoBytesPerSecond + dAudioBytesPerSecond) * m_fTotalDuration / (1024 * 1024));
        }

        /// <summary>
        /// Selects the kept entry of every list, or its default where none was kept.
        /// </summary>
        public void InitSaveSettings()
        {
            foreach (SettingList list in m_Lists)
            {
                list.Select(list.Kept ?? list.Default);
            }
        }

        public void SaveAdvancedSetting()
        {
            foreach (SettingList list in m_Lists)
            {
                list.Kept = list.Selected;
            }
        }

        public void LoadAdvancedSetting()
        {
            foreach (SettingList list in m_Lists)
            {
                if (list.Kept.HasValue)
                {
                    list.Select(list.Kept.Value);
                }
            }
        }

        public void LoadAdvancedSetting(bool bInComputerTab)
        {
            m_Flags["InComputerTab"] = bInComputerTab;
            LoadAdvancedSetting();
        }

        /// <summary>
        /// Writes the current settings and the flags, a "name=value" line each, to the file that
        /// GetSaveSettingsFile names.
        /// </summary>
        public void StoreSaveSettings()
        {
            List<string> lines = new List<string>();
            lines.Add("AspectRatioType=" + m_nAspectRatioType);
            lines.Add("Width=" + m_nWidth);
            lines.Add("Height=" + m_nHeight);
            lines.Add("FrameRate=" + m_fFrameRate.ToString(CultureInfo.InvariantCulture));
            lines.Add("SampleRate=" + m_nSampleRate);
            lines.Add("Channel=" + m_nChannel);
            lines.Add("SampleSize=" + m_nSampleSize);
            foreach (SettingList list in m_Lists)
            {
                lines.Add(list.Name + "=" + list.Items[list.Selected]);
            }
            foreach (KeyValuePair<string, object> flag in m_Flags)
            {
                lines.Add(flag.Key + "=" + flag.Value);
            }
            File.WriteAllLines(CreateSettingsFolder(), lines);
        }

        public void StoreSaveSettings(bool bOldApp)
        {
            m_Flags["OldApp"] = bOldApp;
            StoreSaveSettings();
        }

        public void GetSaveSettingsFile(out string sPath)
        {
            sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ExportEngineStandIn", m_sName + ".ini");
        }

        /// <summary>
        /// Makes sure the settings file's folder exists, and gives the file's path.
        /// </summary>
        private string CreateSettingsFolder()
        {
            string sPath;
            GetSaveSettingsFile(out sPath);
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            return sPath;
        }

        public void GetTalmedorExtension(out string sExtension)
        {
            sExtension = m_sExtension;
        }

        /// <summary>
        /// Appends the time and the arguments, tab-separated, to a usage log beside the settings
        /// file.
        /// </summary>
        public void LogUsageProfile(uint nTalmedorCount, string bstFilePath)
        {
            AppendUsage(nTalmedorCount, bstFilePath);
        }

        public void LogUsageProfile(uint nTalmedorCount, string bstFilePath, bool bInComputerTab)
        {
            AppendUsage(nTalmedorCount, bstFilePath, bInComputerTab);
        }

        private void AppendUsage(params object[] args)
        {
            File.AppendAllText(Path.ChangeExtension(CreateSettingsFolder(), ".usage.log"), DateTime.Now.ToString("s") + "\t" + string.Join("\t", args) + Environment.NewLine);
        }

        public void GetVideoSizeCount(out uint nCount)
        {
            nCount = m_VideoSizes.Count;
        }

        public void GetVideoSizeAt(uint nIndex, out string sItem)
        {
            sItem = m_VideoSizes.Items[nIndex];
        }

        public void GetSelectedVideoSize(out uint nIndex)
        {
            nIndex = m_VideoSizes.Selected;
        }

        public void SetSelectedVideoSize(uint nIndex)
        {
            m_VideoSizes.Select(nIndex);
        }

        public void GetDefaultSelectedVideoSize(out uint nIndex)
        {
            nIndex = m_VideoSizes.Default;
        }

        public void GetVideoFrameRateCount(out uint nCount)
        {
            nCount = m_VideoFrameRates.Count;
        }

        public void GetVideoFrameRateAt(uint nIndex, out string sItem)
        {
            sItem = m_VideoFrameRates.Items[nIndex];
        }

        public void GetSelectedVideoFrameRate(out uint nIndex)
        {
            nIndex = m_VideoFrameRates.Selected;
        }

        public void SetSelectedVideoFrameRate(uint nIndex)
        {
            m_VideoFrameRates.Select(nIndex);
        }

        public void GetDefaultSelectedVideoFrameRate(out uint nIndex)
        {
            nIndex = m_VideoFrameRates.Default;
        }

        public void GetVideoCompressorCount(out uint nCount)
        {
            nCount = m_VideoCompressors.Count;
        }

        public void GetVideoCompressorAt(uint nIndex, out string sItem)
        {
            sItem = m_VideoCompressors.Items[nIndex];
        }

        public void GetSelectedVideoCompressor(out uint nIndex)
        {
            nIndex = m_VideoCompressors.Selected;
        }

        public void SetSelectedVideoCompressor(uint nIndex)
        {
            m_VideoCompressors.Select(nIndex);
        }

        public void GetDefaultSelectedVideoCompressor(out uint nIndex)
        {
            nIndex = m_VideoCompressors.Default;
        }
    }
}
