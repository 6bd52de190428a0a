using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ExportMobileMp4AddonDll.Properties;
using ExportMobileMp4AddonLib;
using Toolbox;
using System.Globalization;

namespace ExportMobileMp4AddonDll
{
    /// <summary>
    /// Interaction logic for Mobilemp4Addon.xaml
    /// </summary>
    public partial class Mobilemp4Addon : AddonUserControl
    {
        /// <summary>
        /// Starts at a value that is neither 1 nor 2, so the host's first aspect call always counts
        /// as a change and loads default frame sizes.
        /// </summary>
        int m_nAspectRatio = 3;
        float m_fTotalTalmedorDuration = 0;
        NumberFormatInfo m_NumberFormatInfo = null;

        //This setting is passed in by the host application; it is true only
        //for older host versions.
        bool _bOldApp = false;
        public Mobilemp4Addon()
        {
            InitializeComponent();
            // Hide the tips
            TxtBlkTip.Visibility = Visibility.Collapsed;

            // One shared format object whose NumberDecimalDigits is changed for some values and
            // set back to 2 afterwards, so other formatting can rely on 2.
            m_NumberFormatInfo = new NumberFormatInfo();
            m_NumberFormatInfo.NumberDecimalDigits = 2;
        }

        public void SetResourcesCulture(CultureInfo ci)
        {
            ExportMobileMp4AddonDll.Properties.Resources.Culture = ci;
        }
        //This is a method which addon needs to implement, it will be called by the host, and it
        //will pass true only for older host versions....
        public void SetOldApp(bool bOldApp)
        {
            _bOldApp = bOldApp;
        }
        //This method is looked for by the host to recognize this addon
        //as the Mobile mp4 addon...
        public void IsMobileAddon()
        {
            return;
        }
        //This method will be called by the host to notify the addon about the total
        //duration of current timline...
        public void SetTotalTalmedorDuration(float fDur)
        {
            m_fTotalTalmedorDuration = fDur;
        }
        //This method will be called by the host to notify the addon about the aspect ratio change...
        //The nARInfo is 1 for 16:9, 2 for 4:3...
        public void SetTalmedorAspectInfo(int nARInfo)
        {
            int nOld = m_nAspectRatio;
            m_nAspectRatio = nARInfo;

            // The engine gets the new aspect type before its defaults are read below.
            SaveEngine.m_ExportMobileMp4Engine.SetAspectRatioType((uint)m_nAspectRatio);

            //Update WideScreen Tips
            UpdateWideScreenTips();

            //The aspect ratio changed, set default width and height..
            if (nARInfo != nOld)
            {
                uint nWidth = 0, nHeight = 0;
                // Any value other than 1 takes the 4:3 defaults.
                if (1 == nARInfo)
                {
                    SaveEngine.m_ExportMobileMp4Engine.GetDefaultWidth169(out nWidth);
                    SaveEngine.m_ExportMobileMp4Engine.GetDefaultHeight169(out nHeight);
                }
                else
                {
                    SaveEngine.m_ExportMobileMp4Engine.GetDefaultWidth43(out nWidth);
                    SaveEngine.m_ExportMobileMp4Engine.GetDefaultHeight43(out nHeight);
                }

                SaveEngine.m_ExportMobileMp4Engine.SetVideoFormatWidth(nWidth);
                SaveEngine.m_ExportMobileMp4Engine.SetVideoFormatHeight(nHeight);

                //Update the video settings...
                string str = Properties.Resources.ExportMobileMp4AddonDllVideoText;
                str += nWidth.ToString() + " x " + nHeight.ToString();

                uint uiWidth169, uiHeight169;
                float fFrameRate;

                // For 4:3 the label also lists the 16:9 default size after the 4:3 one.
                if (2 == nARInfo)
                {
                    str += "(4:3), ";

                    SaveEngine.m_ExportMobileMp4Engine.GetDefaultWidth169(out uiWidth169);
                    SaveEngine.m_ExportMobileMp4Engine.GetDefaultHeight169(out uiHeight169);

                    str += (uiWidth169.ToString() + " x " + uiHeight169.ToString() + "(16:9)");
                }

                str += ", ";
                SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatFrameRate(out fFrameRate);
                str += (fFrameRate.ToString() + " fps");

                VideoSettingLabel.Text = str;
            }
        }
        //This method will be called by the host to get the estimated file size...
        public float GetEstimateTalmedorSize()
        {
            float fTotalFileSize = 0;
            // The engine must get the duration before estimating; this is the last value the host
            // sent, or 0 if none was sent.
            SaveEngine.m_ExportMobileMp4Engine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportMobileMp4Engine.GetEstimateFileSize(out fTotalFileSize);
            return fTotalFileSize;
        }
        //This method will be called when the render has been started, before start
        //the save file thread, the subclass could do some setup here.
        public bool CheckBeforeStartSave()
        {
            // Always returns true, so the save goes ahead after the settings are stored with the
            // host-version flag.
            SaveEngine.m_ExportMobileMp4Engine.StoreSaveSettings(_bOldApp);
            return true;
        }
        //This method returns the path of the save settings file.
        public void GetSaveSettingsFile(out string sPath)
        {
            SaveEngine.m_ExportMobileMp4Engine.GetSaveSettingsFile(out sPath);
        }
        //This method will be called to create a file name with the proper extension.
        public string GetSaveExtension()
        {
            string bstrExt = ".mp4";
            // The out argument replaces ".mp4", so the engine decides the returned extension.
            SaveEngine.m_ExportMobileMp4Engine.GetTalmedorExtension(out bstrExt);
            return bstrExt;
        }

        //This method will be called to get the file writer CLSID...
        public string GetWriterCLSID()
        {
            // Fixed value handed to the host; changing it changes which writer the host is told to
            // use.
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";
        }

        //This method will be called back if we need to log usage profile...
        public void LogUsageProfile(UInt32 nTalmedorCount, string bstFilePath)
        {
            SaveEngine.m_ExportMobileMp4Engine.LogUsageProfile(nTalmedorCount, bstFilePath);
        }

        void UpdateWideScreenTips()
        {
            int nAspect = m_nAspectRatio;

            // 4:3 hides the settings link but keeps its layout space; any other value shows it.
            if (2 == nAspect)
                LabelChangeSettings.Visibility = Visibility.Hidden;
            else
                LabelChangeSettings.Visibility = Visibility.Visible;
        }

        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            AdvanceSettings dlg = new AdvanceSettings();
            dlg.m_nAspectRatio = m_nAspectRatio;

            // This parent is the special encoding control container
            UserControl parent = VisualTreeWalker.FindVisualParent<UserControl>(this);

            // This control is the dialog box
            Dialog co = VisualTreeWalker.FindVisualParent<Dialog>(parent);

            // Set the two relationship properties
            dlg.Owner = co;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            dlg.ShowInTaskbar = false;

            // Blocks until the dialog closes; m_bSettingChanged is set only when OK was clicked.
            dlg.ShowDialog();

            //We need to refresh the settings....
            if (dlg.m_bSettingChanged)
            {
                // These starting values are overwritten by the engine's out values.
                uint uiWidth = 320, uiHeight = 240;
                System.Single fFrameRate = 30;

                SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatFrameRate(out fFrameRate);
                SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatHeight(out uiHeight);
                SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatWidth(out uiWidth);

                string str = Properties.Resources.ExportMobileMp4AddonDllVideoText;
                // Zero digits give sizes like "320", then two digits give the rate, for example
                // "Video: 320 x 240, 30.00fps".
                m_NumberFormatInfo.NumberDecimalDigits = 0;

                str += uiWidth.ToString("f", m_NumberFormatInfo);

                str += " x ";

                str += uiHeight.ToString("f", m_NumberFormatInfo);

                str += ", ";

                // Restores the shared format to 2 digits, which the frame rate and later calls
                // use.
                m_NumberFormatInfo.NumberDecimalDigits = 2;
                str += fFrameRate.ToString("f", m_NumberFormatInfo);
                str += Properties.Resources.ExportMobileMp4AddonDllfpsText;
                VideoSettingLabel.Text = str;

                //Notify the host to recalulate the estimate file size...
                OnSettingsUpdated(new EventArgs());
            }
        }
        /// <summary>
        /// Must stay, since the XAML wires its Loaded event to this handler.
        /// </summary>
        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {
        }

        //This method will be called by the host to initialize the setting...
        public void InitSettings()
        {
            DisplayAudioVideoSettings();
        }

        void DisplayAudioVideoSettings()
        {
            //Format the Video and the audio settings
            string strVideo, strAudio, strChannel;
            uint uiWidth = 0, uiHeight = 0, uiChannel = 0, uiSampSize = 0, uiSampRate = 0;

            System.Single fFrameRate = 30f;
            SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatWidth(out uiWidth);
            SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatHeight(out uiHeight);
            SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatFrameRate(out fFrameRate);

            SaveEngine.m_ExportMobileMp4Engine.GetAudioFormatChannel(out uiChannel);
            SaveEngine.m_ExportMobileMp4Engine.GetAudioFormatSampleRate(out uiSampRate);
            SaveEngine.m_ExportMobileMp4Engine.GetAudioFormatSampleSize(out uiSampSize);

            // Channel counts other than 1 or 2 are shown as unknown.
            switch (uiChannel)
            {
                case 1:
                    strChannel = Properties.Resources.ExportMobileMp4AddonDllMonoText;
                    break;
                case 2:
                    strChannel = Properties.Resources.ExportMobileMp4AddonDllStereoText;
                    break;
                default:
                    strChannel = Properties.Resources.ExportMobileMp4AddonDllUnknownText;
                    break;
            }

            //Audio kHz = uiSampRate / 1000;
            float fkHz = uiSampRate / 1000.0f;

            // The rate uses the shared 2-digit format, for example "30.00".
            strVideo = (Properties.Resources.ExportMobileMp4AddonDllVideoText + uiWidth.ToString() +
                " x " + uiHeight.ToString() + ", " + fFrameRate.ToString("f", m_NumberFormatInfo) + Properties.Resources.ExportMobileMp4AddonDllfpsText);

            // One digit for kHz, for example 44100 shows "44.1" and 48000 shows "48.0", then back
            // to 2 for others.
            m_NumberFormatInfo.NumberDecimalDigits = 1;
            strAudio = (Properties.Resources.ExportMobileMp4AddonDllAudioText + fkHz.ToString("f", m_NumberFormatInfo) + Properties.Resources.ExportMobileMp4AddonDllKHzText + strChannel);
            m_NumberFormatInfo.NumberDecimalDigits = 2;

            VideoSettingLabel.Text = strVideo;
            LabelAudio.Text = strAudio;
        }
    }
}
