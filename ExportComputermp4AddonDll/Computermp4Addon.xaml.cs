/*
 * Shows the export engine's current video and audio format as text and relays aspect ratio, total
 * duration and app mode from the host to the shared engine. It also opens the advanced settings
 * dialog. The host calls SetTalmedorAspectInfo to switch ratio, which loads that ratio's default
 * size into the engine and relabels the video line. GetEstimateTalmedorSize and
 * CheckBeforeStartSave push the duration and store the settings. Every read and write goes through
 * the static engine in SaveEngine, so changes made in the dialog are visible here once it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ExportComputerMp4AddonLib;
using Toolbox;
using System.Globalization;

namespace ExportComputermp4AddonDll
{
    public partial class Computermp4Addon : AddonUserControl
    {
        public void IsComputerAddon()
        {
            return;
        }

        public void SetOldApp(bool bOldApp)
        {
            _bOldApp = bOldApp;
        }
        /// <summary>
        /// Affects only resource strings read after this call; labels already filled keep their old
        /// text until refreshed, for example by InitSettings.
        /// </summary>
        public void SetResourcesCulture(CultureInfo ci)
        {
            Properties.Resources.Culture = ci;
        }
        public void SetTotalTalmedorDuration(float fDur)
        {
            m_fTotalTalmedorDuration = fDur;
        }
        /// <summary>
        /// The ratio type goes to the engine and the link visibility is updated on every call.
        /// Default sizes and the label are rewritten only when the value differs, and since the
        /// field starts at 3, the first call with 1 or 2 always does this.
        /// </summary>
        public void SetTalmedorAspectInfo(int nARInfo)
        {
            int nOldARInfo = m_nAspectRatio;
            m_nAspectRatio = nARInfo;
            SaveEngine.m_ExportComputermp4Engine.SetAspectRatioType((uint)m_nAspectRatio);
            UpdateWideScreenTips();
            if (nARInfo != nOldARInfo)
            {
                uint width, height;
                if (1 == nARInfo)
                {
                    SaveEngine.m_ExportComputermp4Engine.GetDefaultWidth169(out width);
                    SaveEngine.m_ExportComputermp4Engine.GetDefaultHeight169(out height);
                }
                else
                {
                    SaveEngine.m_ExportComputermp4Engine.GetDefaultWidth43(out width);
                    SaveEngine.m_ExportComputermp4Engine.GetDefaultHeight43(out height);
                }
                // video format
                SaveEngine.m_ExportComputermp4Engine.SetVideoFormatWidth(width);
                SaveEngine.m_ExportComputermp4Engine.SetVideoFormatHeight(height);

                string text = Properties.Resources.ExportMobileMp4AddonDllVideoText;
                text += width.ToString() + " x " + height.ToString();
                // For ratio 2 the label lists the 4:3 size followed by the engine's 16:9 defaults,
                // in the form "W x H(4:3), W2 x H2(16:9), R fps".
                if (2 == nARInfo)
                {
                    text += "(4:3), ";
                    uint uiWidth169, uiHeight169;
                    SaveEngine.m_ExportComputermp4Engine.GetDefaultWidth169(out uiWidth169);
                    SaveEngine.m_ExportComputermp4Engine.GetDefaultHeight169(out uiHeight169);
                    text += uiWidth169.ToString() + " x "
                        + uiHeight169.ToString() + "(16:9)";
                }
                text += ", ";
                float fFrameRate;
                SaveEngine.m_ExportComputermp4Engine.GetVideoFormatFrameRate(out fFrameRate);
                // Uses the current culture's default float formatting rather than
                // m_NumberFormatInfo, so a rate of 30 appears as "30" instead of the "30.00" shown
                // elsewhere.
                text += fFrameRate.ToString() + " fps";

                VideoSettingLabel.Text = text;
            }
        }
        /// <summary>
        /// The duration is pushed to the engine right before the estimate, so it follows the last
        /// SetTotalTalmedorDuration; until that is called, zero is passed.
        /// </summary>
        public float GetEstimateTalmedorSize()
        {
            float fSize = 0.0f;
            SaveEngine.m_ExportComputermp4Engine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportComputermp4Engine.GetEstimateFileSize(out fSize);
            return fSize;
        }
        // check the setting before start save
        public bool CheckBeforeStartSave()
        {
            // save settings
            SaveEngine.m_ExportComputermp4Engine.StoreSaveSettings(_bOldApp);
            // Always reports success; its only effect is persisting settings with the mode set by
            // SetOldApp, which is false until that is called.
            return true;
        }
        public void GetSaveSettingsFile(out String sPath)
        {
            SaveEngine.m_ExportComputermp4Engine.GetSaveSettingsFile(out sPath);
        }
        public String GetSaveExtension()
        {
            String sExt = ".mp4";
            SaveEngine.m_ExportComputermp4Engine.GetTalmedorExtension(out sExt);
            return sExt;
        }
        /// <summary>
        /// Returns a fixed identifier string without calling the engine.
        /// </summary>
        public String GetWriterCLSID()
        {
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";
        }
        public void LogUsageProfile(UInt32 nTalmedorCount, String bstFilePath)
        {
            SaveEngine.m_ExportComputermp4Engine.LogUsageProfile(nTalmedorCount, bstFilePath);
        }
        /// <summary>
        /// Starts at 3, a value neither ratio branch uses, so the first real ratio passed in counts
        /// as a change.
        /// </summary>
        int m_nAspectRatio = 3;
        public Computermp4Addon()
        {
            this.InitializeComponent();

            this.TxtBlkTip.Visibility = System.Windows.Visibility.Collapsed;

            // This formatter is shared: methods lower NumberDecimalDigits temporarily and then
            // restore 2, and DisplayAudioVideoSettings relies on that for its frame rate.
            m_NumberFormatInfo = new NumberFormatInfo();
            m_NumberFormatInfo.NumberDecimalDigits = 2;
        }
        private void UpdateWideScreenTips()
        {
            int nCurAspectRatio = m_nAspectRatio;
            // The link to the advanced dialog is hidden for ratio 2, where Hidden keeps its layout
            // space, so the dialog opens only for other ratios.
            if (nCurAspectRatio == 2)
            {
                LabelChangeSettings.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                LabelChangeSettings.Visibility = System.Windows.Visibility.Visible;
            }
        }
        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            AdvanceSettings advSetting = new AdvanceSettings();
            advSetting.NAspectRatio = m_nAspectRatio;

            // The owner is found by walking up to the nearest UserControl and then to the Dialog
            // that holds it, so the modal window centers on the host dialog.
            UserControl parent = VisualTreeWalker.FindVisualParent<UserControl>(this);
            Dialog dialog = VisualTreeWalker.FindVisualParent<Dialog>(parent);

            advSetting.Owner = dialog;
            advSetting.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            advSetting.ShowInTaskbar = false;

            advSetting.ShowDialog();
            // Values are read back from the engine rather than from the dialog, because OK wrote
            // them there.
            if (advSetting.m_bSettingChanged)
            {
                uint nCurWidth = 320;
                uint nCurHeight = 240;
                float fCurFrameRate = 30.0f;
                SaveEngine.m_ExportComputermp4Engine.GetVideoFormatFrameRate(out fCurFrameRate);
                SaveEngine.m_ExportComputermp4Engine.GetVideoFormatHeight(out nCurHeight);
                SaveEngine.m_ExportComputermp4Engine.GetVideoFormatWidth(out nCurWidth);
                string text = Properties.Resources.ExportMobileMp4AddonDllVideoText;
                // With zero digits the "f" format prints the integers without decimals, e.g. 640
                // becomes "640". The rate then goes back to two digits, e.g. "15.00".
                m_NumberFormatInfo.NumberDecimalDigits = 0;
                text += nCurWidth.ToString("f", m_NumberFormatInfo);
                text += " x ";
                text += nCurHeight.ToString("f", m_NumberFormatInfo);
                text += ", ";
                m_NumberFormatInfo.NumberDecimalDigits = 2;
                text += fCurFrameRate.ToString("f", m_NumberFormatInfo);
                text += Properties.Resources.ExportMobileMp4AddonDllfpsText;

                VideoSettingLabel.Text = text;

                // Raised only when OK was clicked, so subscribers learn the format changed.
                this.OnSettingsUpdated(new EventArgs());
            }
        }
        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {
        }
        public void InitSettings()
        {
            DisplayAudioVideoSettings();
        }
        private void DisplayAudioVideoSettings()
        {
            String sVideoText, sAudioText, sAudioChannelText;
            uint uiWidth, uiHeight, uiChannel, uiSampleRate, uiSampleSize;
            float fFrameRate;

            SaveEngine.m_ExportComputermp4Engine.GetVideoFormatWidth(out uiWidth);
            SaveEngine.m_ExportComputermp4Engine.GetVideoFormatHeight(out uiHeight);
            SaveEngine.m_ExportComputermp4Engine.GetVideoFormatFrameRate(out fFrameRate);

            SaveEngine.m_ExportComputermp4Engine.GetAudioFormatChannel(out uiChannel);
            SaveEngine.m_ExportComputermp4Engine.GetAudioFormatSampleRate(out uiSampleRate);
            SaveEngine.m_ExportComputermp4Engine.GetAudioFormatSampleSize(out uiSampleSize);

            // A channel count of 1 or 2 gets the mono or stereo text; any other count, including
            // 0, gets the unknown text.
            switch (uiChannel)
            {
                case 1:
                    sAudioChannelText = Properties.Resources.ExportMobileMp4AddonDllMonoText;
                    break;
                case 2:
                    sAudioChannelText = Properties.Resources.ExportMobileMp4AddonDllStereoText;
                    break;
                default:
                    sAudioChannelText = Properties.Resources.ExportMobileMp4AddonDllUnknownText;
                    break;
            }

            float fSampleRate;
            // Converts Hz to kHz, e.g. 44100 becomes 44.1, which is printed below with one decimal
            // as "44.1".
            fSampleRate = (float)(uiSampleRate / 1000.0);

            sVideoText = Properties.Resources.ExportMobileMp4AddonDllVideoText
                    + uiWidth.ToString() + " x " + uiHeight.ToString() + ", "
                    + fFrameRate.ToString("f", m_NumberFormatInfo)
                    + Properties.Resources.ExportMobileMp4AddonDllfpsText;
            // Changed only after the video text is built, so the frame rate keeps two decimals;
            // the value is restored to 2 afterwards.
            m_NumberFormatInfo.NumberDecimalDigits = 1;

            sAudioText = Properties.Resources.ExportMobileMp4AddonDllAudioText
                + fSampleRate.ToString("f", m_NumberFormatInfo)
                + Properties.Resources.ExportMobileMp4AddonDllKHzText
                + sAudioChannelText;
            m_NumberFormatInfo.NumberDecimalDigits = 2;

            VideoSettingLabel.Text = sVideoText;
            LabelAudio.Text = sAudioText;
        }
        float m_fTotalTalmedorDuration;
        NumberFormatInfo m_NumberFormatInfo;

        bool _bOldApp;
    }
}
