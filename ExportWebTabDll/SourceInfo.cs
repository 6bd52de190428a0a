/*
 * Describes one source media file for display in a bound list: name, path, size, duration value,
 * rotation, flags and a thumbnail. The constructor stores the given values, reads the file length
 * from disk and formats it as a GB, MB or KB string. Setting the path also builds a thumbnail.
 * Only the path and the thumbnail raise PropertyChanged, so other properties changed after
 * construction are not pushed to bindings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;
using System.Globalization;

namespace ExportWebTabDll
{
    public class SourceInfo : INotifyPropertyChanged
    {
        #region // member variables
        /// <summary>
        /// Thumbnails are decoded at this pixel width; no height is set, so the aspect ratio is
        /// kept.
        /// </summary>
        private const int m_thumbDecodePixelWidth = 160;
        private string m_sSourceName;
        private string m_sSourcePath;
        private string m_FileSize; //data structure to store the file size + GB/MB/KB unit
        private long m_llSizeDur;
        private int m_lHeight_TVSystem;
        private int m_nRotation;
        private bool m_bIsVideo;
        private bool m_bSelected;
        private bool m_bBurnt;
        /// <summary>
        /// Byte count read from the file system, or -1 when the file was not found at construction.
        /// </summary>
        private long m_lngFileSize;

        private BitmapImage m_thumbImg;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #region // Properties
        public string StrSourceName
        {
            get
            {
                return m_sSourceName;
            }
            set
            {
                m_sSourceName = value;
            }
        }
        public string StrSourcePath
        {
            get
            {
                return m_sSourcePath;
            }
            set
            {
                // The path is passed to new Uri, so it must be an absolute path or URI. OnLoad
                // caching keeps the decoded image in memory once loaded, and DelayCreation
                // postpones creating it until it is first used.
                m_sSourcePath = value;

                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.UriSource = new Uri(m_sSourcePath);
                bi.DecodePixelWidth = m_thumbDecodePixelWidth;
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation;
                bi.EndInit();
                ThumbImg = bi;

                OnPropertyChanged("StrSourcePath");
            }
        }
        public long LlSizeDur
        {
            get
            {
                return m_llSizeDur;
            }
            set
            {
                m_llSizeDur = value;
            }
        }
        public int LHeight_TVSystem
        {
            get
            {
                return m_lHeight_TVSystem;
            }
            set
            {
                m_lHeight_TVSystem = value;
            }
        }
        public int NRotation
        {
            get
            {
                return m_nRotation;
            }
            set
            {
                m_nRotation = value;
            }
        }
        public bool BIsVideo
        {
            get
            {
                return m_bIsVideo;
            }
            set
            {
                m_bIsVideo = value;
            }
        }
        public bool BSelected
        {
            get
            {
                return m_bSelected;
            }
            set
            {
                m_bSelected = value;
            }
        }
        public bool BBurnt
        {
            get
            {
                return m_bBurnt;
            }
            set
            {
                m_bBurnt = value;
            }
        }
        public long LngFileSize
        {
            get { return m_lngFileSize; }
            set { m_lngFileSize = value; }
        }
        public string StrFileSize
        {
            get { return m_FileSize; }
            set { m_FileSize = value; }
        }

        public BitmapImage ThumbImg
        {
            get
            {
                return m_thumbImg;
            }
            set
            {
                m_thumbImg = value;
                OnPropertyChanged("ThumbImg");
            }
        }
        #endregion
        public SourceInfo(string sSourceName, string sSourcePath, 
                            long llSizeDur, int lHeight_TVSystem, 
                            int nRotation, bool bIsVideo, 
                            bool bSelected, bool bBurnt)
        {
            StrSourceName = sSourceName;
            StrSourcePath = sSourcePath;
            LlSizeDur = llSizeDur;
            LHeight_TVSystem = lHeight_TVSystem;
            NRotation = nRotation;
            BIsVideo = bIsVideo;
            BSelected = bSelected;
            BBurnt = bBurnt;
            
            // Only a missing file is caught; other errors from reading the length leave the
            // constructor as exceptions.
            FileInfo fInfo = new FileInfo(sSourcePath); 

            try
            {
                LngFileSize = fInfo.Length;
            }
            catch (FileNotFoundException)
            {
                LngFileSize = -1;
            }

            StrFileSize = GetSpaceAmtStr(LngFileSize);                  
        }
        
        /// <summary>
        /// Thresholds are powers of 1024. For example, 3,221,225,472 bytes gives "3.0 GB",
        /// 1,572,864 gives "1.50 MB" and 512 gives "0.50 KB". Anything below 1 MiB, including the
        /// -1 used for a missing file, falls into the KB branch.
        /// </summary>
        private string GetSpaceAmtStr(long nMediaCapacity)
        {
            // A new NumberFormatInfo is culture-independent, so the MB and KB branches always use
            // a period and two decimals. The GB branch formats with the current culture and one
            // decimal.
            NumberFormatInfo numFmtInfo = new NumberFormatInfo();
            numFmtInfo.NumberDecimalDigits = 2;
            if (nMediaCapacity >= (1024 * 1024 * (long)1024))
            {
                double num = nMediaCapacity / 1.073741824E+09;
                return String.Format("{0:0.0}", num) + " GB";
            }
            else if (nMediaCapacity >= (1024 * (long)1024))
            {
                double num = nMediaCapacity / 1.048576E+06;
                return num.ToString("f", numFmtInfo) + " MB";
            }
            else
            {
                double num = nMediaCapacity / 1024.0;
                return num.ToString("f", numFmtInfo) + " KB";
            }
        }
    }
}
