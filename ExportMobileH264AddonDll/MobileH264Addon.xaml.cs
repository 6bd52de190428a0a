/*
 * Shows the current export video and audio settings as text and passes the host's values through
 * to the shared engine in SaveEngine. The host sets the culture, the old-app flag, the duration
 * and the aspect code, and calls InitSettings to fill the labels. It also asks for size estimates
 * and calls CheckBeforeStartSave to store the settings before saving. The change-settings link
 * opens AdvanceSettings, which writes straight to the same engine, so afterwards this control
 * rereads the engine and raises OnSettingsUpdated. All label formatting shares one
 * NumberFormatInfo, whose decimal digit count is changed for one number and then put back to 2.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Toolbox;
using System.Globalization;

namespace ExportMobileH264AddonDll
{
    public partial class MobileH264Addon : AddonUserControl
    {
        /// <summary>
        /// Starts at 3, which matches neither code compared below (1 or 2), so the first
        /// SetTalmedorAspectInfo call with either code counts as a change and resets the frame size.
        /// </summary>
        private int m_nAspectRatio = 3;
        /// <summary>
        /// Kept here and sent to the engine only when an estimate is asked for.
        /// </summary>
        private float m_fTotalTalmedorDuration;
        /// <summary>
        /// The "f" format takes its digit count from NumberDecimalDigits, so each method sets it
        /// before formatting and then restores 2, the value the other paths rely on.
        /// </summary>
        private NumberFormatInfo m_NumberFormatInfo;
        /// <summary>
        /// Passed to StoreSaveSettings by CheckBeforeStartSave; AdvanceSettings passes false
        /// instead.
        /// </summary>
        private bool _bOldApp;

        public MobileH264Addon()
        {
            InitializeComponent();

            // Hide the tips.
            TxtBlkTip.Visibility = Visibility.Collapsed;
            m_NumberFormatInfo = new NumberFormatInfo();
            m_NumberFormatInfo.NumberDecimalDigits = 2;
        }

        public void SetResourcesCulture(CultureInfo ci)
        {
            // Changes the culture used by later Properties.Resources lookups, so the labels use it
            // only if this runs before they are built.
            ExportMobileH264AddonDll.Properties.Resources.Culture = ci;
        }

        public void SetOldApp(bool bOldApp)
        {
            _bOldApp = bOldApp;
        }

        public void IsMobileAddon()
        {
        }

        public void SetTotalTalmedorDuration(float fDur)
        {
            m_fTotalTalmedorDuration = fDur;
        }

        public void SetTalmedorAspectInfo(int nARInfo)
        {
            int nPrevARInfo = m_nAspectRatio;
            m_nAspectRatio = nARInfo;

            // The engine and the link visibility are updated on every call, even when the code is
            // unchanged; only the frame size reset below depends on a change.
            SaveEngine.m_ExportMobileH264Engine.SetAspectRatioType((uint)m_nAspectRatio);
            
            // Update wide screen tips
            UpdateWideScreenTips();

            if (nARInfo != nPrevARInfo)
            {
                uint ui32DefaultWidth, ui32DefaultHeight;

                // 16:9
                if (1 == nARInfo)
                {
                    // Code 1 takes the 16:9 defaults; any other code, not only 2, takes the 4:3
                    // ones.
                    SaveEngine.m_ExportMobileH264Engine.GetDefaultWidth169(out ui32DefaultWidth);
                    SaveEngine.m_ExportMobileH264Engine.GetDefaultHeight169(out ui32DefaultHeight);
                }
                else
                {
                    SaveEngine.m_ExportMobileH264Engine.GetDefaultWidth43(out ui32DefaultWidth);
                    SaveEngine.m_ExportMobileH264Engine.GetDefaultHeight43(out ui32DefaultHeight);
                }
                SaveEngine.m_ExportMobileH264Engine.SetVideoFormatWidth(ui32DefaultWidth);
                SaveEngine.m_ExportMobileH264Engine.SetVideoFormatHeight(ui32DefaultHeight);

                string sVideoFormat = Properties.Resources.ExportMobileH264AddonDllVideoText;
                sVideoFormat += ui32DefaultWidth.ToString();
                sVideoFormat += " x ";
                sVideoFormat += ui32DefaultHeight.ToString();
                // 4:3
                if (2 == nARInfo)
                {
                    sVideoFormat += "(4:3), ";
                    // The two variables are overwritten only after the 4:3 defaults were sent to
                    // the engine, so the engine keeps the 4:3 size and the 16:9 pair goes only
                    // into the label. Example: code 2 gives the video text, the 4:3 size with
                    // (4:3), the 16:9 size with (16:9), then the rate.
                    SaveEngine.m_ExportMobileH264Engine.GetDefaultWidth169(out ui32DefaultWidth);
                    SaveEngine.m_ExportMobileH264Engine.GetDefaultHeight169(out ui32DefaultHeight);
                    sVideoFormat += ui32DefaultWidth.ToString() + " x " + ui32DefaultHeight.ToString() + "(16:9)";
                }

                sVideoFormat += ", ";
                float fFrameRate;
                SaveEngine.m_ExportMobileH264Engine.GetVideoFormatFrameRate(out fFrameRate);
                // Plain ToString with no format, so a rate of 30 reads 30 here, while the link
                // handler prints 30.00.
                sVideoFormat += fFrameRate.ToString();
                sVideoFormat += " fps";

                VideoSettingLabel.Text = sVideoFormat;
            }
        }
        
        public float GetEstimateTalmedorSize()
        {
            float fSize = 0;

            // Pushed before every estimate, so the result uses the last value given to
            // SetTotalTalmedorDuration.
            SaveEngine.m_ExportMobileH264Engine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportMobileH264Engine.GetEstimateFileSize(out fSize);

            return fSize;
        }

        public bool CheckBeforeStartSave()
        {
            // Save its settings to a file
            SaveEngine.m_ExportMobileH264Engine.StoreSaveSettings(_bOldApp);
            return true;
        }

        public void GetSaveSettingsFile(out string sPath)
        {
            SaveEngine.m_ExportMobileH264Engine.GetSaveSettingsFile(out sPath);
        }
        
        public string GetSaveExtension()
        {
            string sExt = ".mp4"; 
            // The returned value is whatever the engine writes to the out argument, not the .mp4
            // start value.
            SaveEngine.m_ExportMobileH264Engine.GetTalmedorExtension(out sExt);
            return sExt;
        }

        public string GetWriterCLSID()
        {
            // A fixed braced GUID string, handed to the host unchanged.
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";
        }

        public void LogUsageProfile(uint nTalmedorCount, string bstFilePath)
        {
            SaveEngine.m_ExportMobileH264Engine.LogUsageProfile(nTalmedorCount, bstFilePath);
        }
        
        #region Handlers for updating UI

        private void UpdateWideScreenTips()
        {
            // Only code 2 hides the link, and code 1 or any other code shows it; Hidden rather
            // than Collapsed keeps the link's layout space, so the panel does not shift.
            int nARType = m_nAspectRatio;
            // 4:3
            if (2 == nARType)
            {
                // hide the link
                LabelChangeSettings.Visibility = Visibility.Hidden;
            }
            else
            {
                LabelChangeSettings.Visibility = Visibility.Visible;
            }
        }

        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            // Setting up an advanced setting dialog
            AdvanceSettings AdvancedSettings = new AdvanceSettings();
            AdvancedSettings.m_nAspectRatio = m_nAspectRatio;
            // Walks up the visual tree to the enclosing UserControl and then to its Dialog, so the
            // settings window can be owned by and centred on the host dialog; if no dialog is
            // found it is shown without an owner.
            UserControl OurControl = VisualTreeWalker.FindVisualParent<UserControl>(this);
            Dialog ParentDlg = VisualTreeWalker.FindVisualParent<Dialog>(OurControl);

            if (null != ParentDlg)
            {
                AdvancedSettings.Owner = ParentDlg;
            }
                
            AdvancedSettings.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            AdvancedSettings.ShowInTaskbar = false;
            // Blocks until the dialog closes; the dialog writes its choice to the engine itself,
            // so the values are read back from there afterwards.
            AdvancedSettings.ShowDialog();

            if (AdvancedSettings.m_bSettingChanged)
            {
                // Update the UI
                uint uWidth = 320;
                uint uHeight = 240;
                float fFrameRate = 30;
                SaveEngine.m_ExportMobileH264Engine.GetVideoFormatFrameRate(out fFrameRate);
                SaveEngine.m_ExportMobileH264Engine.GetVideoFormatHeight(out uHeight);
                SaveEngine.m_ExportMobileH264Engine.GetVideoFormatWidth(out uWidth);

                string sResoluSetting = Properties.Resources.ExportMobileH264AddonDllVideoText;
                // Example: with 0 digits a width of 640 reads 640, and with 2 digits a rate of 30
                // reads 30.00.
                m_NumberFormatInfo.NumberDecimalDigits = 0;
                sResoluSetting += uWidth.ToString("f", m_NumberFormatInfo);
                sResoluSetting += " x ";
                sResoluSetting += uHeight.ToString("f", m_NumberFormatInfo);
                sResoluSetting += ", ";
                m_NumberFormatInfo.NumberDecimalDigits = 2;
                sResoluSetting += fFrameRate.ToString("f", m_NumberFormatInfo);
                sResoluSetting += Properties.Resources.ExportMobileH264AddonDllfpsText;
                VideoSettingLabel.Text = sResoluSetting;

                // Raised only when OK was pressed, after the label already shows the new values.
                OnSettingsUpdated(new EventArgs());
            }
        }

        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        public void InitSettings()
        {
            DisplayAudioVideoSettings();
        }

        private void DisplayAudioVideoSettings()
        {
            string sVideoSetting, sAudioSetting, sChannel;
            uint uWidth, uHeight, uChannel, uSampleRate, uSampleSize;
            float fFrameRate, fSample;
            SaveEngine.m_ExportMobileH264Engine.GetVideoFormatWidth(out uWidth);
            SaveEngine.m_ExportMobileH264Engine.GetVideoFormatHeight(out uHeight);
            SaveEngine.m_ExportMobileH264Engine.GetVideoFormatFrameRate(out fFrameRate);
            SaveEngine.m_ExportMobileH264Engine.GetAudioFormatChannel(out uChannel);
            SaveEngine.m_ExportMobileH264Engine.GetAudioFormatSampleRate(out uSampleRate);
            SaveEngine.m_ExportMobileH264Engine.GetAudioFormatSampleSize(out uSampleSize);

            // 1 reads as mono and 2 as stereo; any other channel count shows the unknown text.
            switch (uChannel)
            {
                case 1:
                    sChannel = Properties.Resources.ExportMobileH264AddonDllMonoText;
                    break;
                case 2:
                    sChannel = Properties.Resources.ExportMobileH264AddonDllStereoText;
                    break;
                default:
                    sChannel = Properties.Resources.ExportMobileH264AddonDllUnknownText;
                    break;
            }
            // Example: a sample rate of 44100 gives 44.1, printed with one decimal digit before
            // the KHz text.
            fSample = (float)uSampleRate / 1000;
            sVideoSetting = Properties.Resources.ExportMobileH264AddonDllVideoText + uWidth + " x " + uHeight + ", ";
            // Uses the 2 digits set by the constructor or by the last restore.
            sVideoSetting += fFrameRate.ToString("f", m_NumberFormatInfo);
            sVideoSetting += Properties.Resources.ExportMobileH264AddonDllfpsText;
            m_NumberFormatInfo.NumberDecimalDigits = 1;
            sAudioSetting = Properties.Resources.ExportMobileH264AddonDllAudioText + fSample.ToString("f", m_NumberFormatInfo) + Properties.Resources.ExportMobileH264AddonDllKHzText + sChannel;
            m_NumberFormatInfo.NumberDecimalDigits = 2;
            
            VideoSettingLabel.Text = sVideoSetting;
            LabelAudio.Text = sAudioSetting;
        }
    }
}
