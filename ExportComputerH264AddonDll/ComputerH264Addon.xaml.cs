/*
 * Shows the current H.264 export video and audio settings as text and passes host calls through to
 * the shared engine in SaveEngine. SetTalmedorAspectInfo and InitSettings build the labels from
 * engine values. The Change Settings link opens AdvanceSettings modally, then rebuilds the labels
 * when that dialog reports a change. Before saving, CheckBeforeStartSave pushes the chosen format
 * and stores the settings. GetEstimateTalmedorSize sends the stored duration and then reads the
 * estimate back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Toolbox;
using ExportComputerH264AddonLib;
using System.Globalization;

namespace ExportComputerH264AddonDll
{
    /// <summary>
    /// Interaction logic for ComputerH264Addon.xaml
    /// </summary>
    public partial class ComputerH264Addon : Toolbox.AddonUserControl
    {
        /// <summary>
        /// Kept locally and sent to the engine only when an estimate is asked for.
        /// </summary>
        private float m_fTotalTalmedorDuration;

        private NumberFormatInfo nfInfo;

        private AdvanceSettings advSettingsWin;
        public ComputerH264Addon()
        {
            InitializeComponent();

            TxtBlkTip.Visibility = Visibility.Collapsed;
            // Sample rates are printed with format "f" through this, so they get one decimal
            // place: for example 44100 Hz gives 44.1 and 48000 gives 48.0.
            nfInfo = new NumberFormatInfo();
            nfInfo.NumberDecimalDigits = 1;
        }
        public void IsComputerAddon()
        {
        }
        public void SetTotalTalmedorDuration(float fDur)
        {
            m_fTotalTalmedorDuration = fDur;
        }

        /// <summary>
        /// Starts at 3, so the first call with 1 or 2 differs from it and builds the video label. A
        /// later call with the same value only resets the link's visibility and the engine's aspect
        /// type.
        /// </summary>
        int m_nAspectRatio = 3;
        public void SetTalmedorAspectInfo(int nARInfo)
        {
            int prev = m_nAspectRatio;
            m_nAspectRatio = nARInfo;

            SaveEngine.m_ExportComputerH264Engine.SetAspectRatioType((uint)m_nAspectRatio);
            switch (m_nAspectRatio)
            {
                case 2:  // special treatment for 4:3
                    LabelChangeSettings.Visibility = Visibility.Hidden;
                    break;
                default:
                    LabelChangeSettings.Visibility = Visibility.Visible;
                    break;
            }

            if (nARInfo != prev)
            {
                uint nWidth;
                uint nHeight;
                // 1 takes the 16:9 default size. Every other value takes the 4:3 default.
                if (1 == nARInfo)
                {
                    SaveEngine.m_ExportComputerH264Engine.GetDefaultWidth169(out nWidth);
                    SaveEngine.m_ExportComputerH264Engine.GetDefaultHeight169(out nHeight);   
                }
                else
                {
                    SaveEngine.m_ExportComputerH264Engine.GetDefaultWidth43(out nWidth);
                    SaveEngine.m_ExportComputerH264Engine.GetDefaultHeight43(out nHeight);
                }
                SaveEngine.m_ExportComputerH264Engine.SetVideoFormatWidth(nWidth);
                SaveEngine.m_ExportComputerH264Engine.SetVideoFormatHeight(nHeight);
                
                string strVideoSetting = Properties.Resources.ExportComputerH264AddonDllVideoText;
                strVideoSetting +=  nWidth.ToString() + " x " + nHeight.ToString();
                // For 2, the label lists both sizes. For example, with defaults 640x480 and
                // 1280x720 the text reads "640 x 480(4:3), 1280 x 720(16:9), " followed by the
                // frame rate.
                if (2 == nARInfo)
                {
                    strVideoSetting += "(4:3), ";

                    uint nWidth169;
                    uint nHeight169;

                    SaveEngine.m_ExportComputerH264Engine.GetDefaultWidth169(out nWidth169);
                    SaveEngine.m_ExportComputerH264Engine.GetDefaultHeight169(out nHeight169);  

                    strVideoSetting += nWidth169.ToString() + " x " + nHeight169.ToString() + "(16:9)";

                }
                strVideoSetting += ", ";

                float fFrameRate;
                SaveEngine.m_ExportComputerH264Engine.GetVideoFormatFrameRate(out fFrameRate);
                strVideoSetting += fFrameRate.ToString() + " fps";

                VideoSettingLabel.Text = strVideoSetting;
            }
        }

        /// <summary>
        /// Pushes the stored duration first, so the estimate uses the latest SetTotalTalmedorDuration
        /// value.
        /// </summary>
        public float GetEstimateTalmedorSize()
        {
            float fSize=0.0f;
            SaveEngine.m_ExportComputerH264Engine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportComputerH264Engine.GetEstimateFileSize(out fSize);
            return fSize;
        }

        public void SetHardwareAcceleration(uint uHardwareAcceleration)
        {
            SaveEngine.m_ExportComputerH264Engine.SetHardwareAcceleration(uHardwareAcceleration);
        }

        /// <summary>
        /// True only when the engine's current height is exactly 720 or 1080.
        /// </summary>
        public void GetIsSaveHdFile(out bool bIsSaveHdFile)
        {
            uint nHeight;
            SaveEngine.m_ExportComputerH264Engine.GetVideoFormatHeight(out nHeight);
            if (720 == nHeight || 1080 == nHeight)
            {
                bIsSaveHdFile = true;
            }
            else
            {
                bIsSaveHdFile = false;
            }
        }

        /// <summary>
        /// Only 2 or 8 can be stored here, because SetSupportFormat maps any other input to 8.
        /// </summary>
        private uint _uSupportFormat = 8;

        public bool CheckBeforeStartSave()
        {
            // With format 8 the save stops and returns false when IsQTExist fails, and nothing is
            // pushed to the engine.
            if (this._uSupportFormat == 8)
            {
                if (!SaveEngine.m_ExportComputerH264Engine.IsQTExist())
                {
                    return false;
                }
            }

            // The format has to be set before StoreSaveSettings so that the stored settings
            // include it.
            SaveEngine.m_ExportComputerH264Engine.SetSupportFormat(_uSupportFormat);
            SaveEngine.m_ExportComputerH264Engine.StoreSaveSettings();
            return true;
        }

        public void GetSaveSettingsFile(out string sPath)
        {
            SaveEngine.m_ExportComputerH264Engine.GetSaveSettingsFile(out sPath);
        }

        public string GetSaveExtension()
        {
            string strSaveExt = ".mp4"; 
            // The extension comes from the engine's out value.
            SaveEngine.m_ExportComputerH264Engine.GetTalmedorExtension(out strSaveExt);
            return strSaveExt;
        }
        public string GetWriterCLSID()
        {
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";
        }
        public void LogUsageProfile(uint nTalmedorCount, string bstFilePath)
        {
            SaveEngine.m_ExportComputerH264Engine.LogUsageProfile(nTalmedorCount, bstFilePath);
        }
        /// <summary>
        /// Uses the same rule as in SetTalmedorAspectInfo: for 2 the link is hidden but keeps its
        /// layout space, and any other value shows it.
        /// </summary>
        void DisplayTip()
        {
            switch (m_nAspectRatio)
            {
                case 2:    // special treatment for 4:3
                    LabelChangeSettings.Visibility = Visibility.Hidden;
                    break;
                default:
                    LabelChangeSettings.Visibility = Visibility.Visible;
                    break;
            }
        }
        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            // Any earlier dialog is closed, so only one AdvanceSettings instance is referenced at
            // a time.
            if (advSettingsWin != null)
            {
                advSettingsWin.Close();
                advSettingsWin = null;
            }
            advSettingsWin = new AdvanceSettings();

            // Walks up first to the enclosing UserControl and then to its Dialog, which becomes
            // the owner so the window centers on it.
            Toolbox.Dialog win = VisualTreeWalker.FindVisualParent<Toolbox.Dialog>(VisualTreeWalker.FindVisualParent<UserControl>(this));

            advSettingsWin.Owner = win;
            advSettingsWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            advSettingsWin.ShowInTaskbar = false;
            // ShowDialog blocks until the window closes, so blIsChanged below holds the final
            // state.
            advSettingsWin.ShowDialog();

            // Labels are refreshed only when the dialog reports a change. The video label then
            // shows the engine's size string alone, without the fps part that SetTalmedorAspectInfo
            // adds.
            if (advSettingsWin.blIsChanged)
            {
                uint uSelectedIndex;
                SaveEngine.m_ExportComputerH264Engine.GetSelectedVideoSize(out uSelectedIndex);
                string sResolution;
                SaveEngine.m_ExportComputerH264Engine.GetVideoSizeAt(uSelectedIndex, out sResolution);
                VideoSettingLabel.Text = Properties.Resources.ExportComputerH264AddonDllVideoText + sResolution;

                DisplayTip();

                uint uAudioChannelSize;
                SaveEngine.m_ExportComputerH264Engine.GetAudioFormatChannel(out uAudioChannelSize);
                uint uSampleRate;
                SaveEngine.m_ExportComputerH264Engine.GetAudioFormatSampleRate(out uSampleRate);

                string strAudioSetting;
                string strChannelType;

                switch (uAudioChannelSize)
                {
                    case 1:
                        strChannelType = Properties.Resources.ExportComputerH264AddonDllMonoText;
                        break;
                    case 2:
                        strChannelType = Properties.Resources.ExportComputerH264AddonDllStereoText;
                        break;
                    default:
                        strChannelType = Properties.Resources.ExportComputerH264AddonDllUnknownText;
                        break;
                }

                // Integer hertz are converted to kilohertz as a float before formatting.
                float fSampleRate = uSampleRate / 1000.0f;

                strAudioSetting = Properties.Resources.ExportComputerH264AddonDllAudioText + fSampleRate.ToString("f", nfInfo) + Properties.Resources.ExportComputerH264AddonDllkHzText + strChannelType;

                LabelAudio.Text = strAudioSetting;
            }

            // Raised after every dialog close, whether or not anything changed.
            OnSettingsUpdated(new System.EventArgs());
        }

        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 2 is kept, and every other value falls back to the default 8.
        /// </summary>
        public void SetSupportFormat(uint uSupportFormat)
        {
            if (uSupportFormat == 2)
            {
                this._uSupportFormat = uSupportFormat;
            }
            else
            {
                this._uSupportFormat = 8;
            }
        }

        public void SetResourcesCulture(CultureInfo ci)
        {
            // Sets the culture for all later resource lookups in this assembly, including the
            // label texts built afterward.
            Properties.Resources.Culture = ci;
        }

        public void InitSettings()
        {
            // The engine must initialise its settings before the selected size and audio values
            // are read.
            SaveEngine.m_ExportComputerH264Engine.InitSaveSettings();

            string strVideoSetting;
            uint uSelectedVideoSizeIndex;
            SaveEngine.m_ExportComputerH264Engine.GetSelectedVideoSize(out uSelectedVideoSizeIndex);
            string sResolution;
            SaveEngine.m_ExportComputerH264Engine.GetVideoSizeAt(uSelectedVideoSizeIndex, out sResolution);
            // When the engine has no size string for the selected index, the label is built from
            // width, height and frame rate, for example "1280 x 720, 29.97 fps".
            if (sResolution == null || sResolution.Trim() == "")
            {
                uint nHeight, nWidth;
                float fFrameRate;
                SaveEngine.m_ExportComputerH264Engine.GetVideoFormatHeight(out nHeight);
                SaveEngine.m_ExportComputerH264Engine.GetVideoFormatWidth(out nWidth);
                SaveEngine.m_ExportComputerH264Engine.GetVideoFormatFrameRate(out fFrameRate);
                VideoSettingLabel.Text = Properties.Resources.ExportComputerH264AddonDllVideoText + nWidth.ToString() + " x " + nHeight.ToString() + ", " + fFrameRate.ToString() + " fps";
            }
            else
            {
                VideoSettingLabel.Text = Properties.Resources.ExportComputerH264AddonDllVideoText + sResolution;
            }

            uint uAudioChannelSize;
            SaveEngine.m_ExportComputerH264Engine.GetAudioFormatChannel(out uAudioChannelSize);
            uint uSampleRate;
            SaveEngine.m_ExportComputerH264Engine.GetAudioFormatSampleRate(out uSampleRate);

            string strAudioSetting;
            string strChannelType;

            // Only 1 or 2 channels get a named type. Every other count, including 0, gets the
            // unknown text.
            switch (uAudioChannelSize)
            {
                case 1:
                    strChannelType = Properties.Resources.ExportComputerH264AddonDllMonoText;
                    break;
                case 2:
                    strChannelType = Properties.Resources.ExportComputerH264AddonDllStereoText;
                    break;
                default:
                    strChannelType = Properties.Resources.ExportComputerH264AddonDllUnknownText;
                    break;
            }

            float fSampleRate = uSampleRate / 1000.0f;

            strAudioSetting = Properties.Resources.ExportComputerH264AddonDllAudioText + fSampleRate.ToString("f", nfInfo) + Properties.Resources.ExportComputerH264AddonDllkHzText + strChannelType;

            LabelAudio.Text = strAudioSetting;
        }
    }
}
