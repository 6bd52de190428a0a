/*
 * A host-facing panel that shows the current AVI video and audio format and forwards host requests
 * to the shared export engine in SaveEngine. InitSettings initializes the engine's save settings
 * and writes the two format labels. SetTalmedorAspectInfo pushes the aspect ratio to the engine
 * and, when it differs from the previous one, resets the frame size to that ratio's default and
 * rewrites the video label. The change-settings link opens AdvanceSettings modally and, if that
 * dialog reports a change, re-reads the format, rewrites both labels and calls OnSettingsUpdated.
 * The remaining public methods pass estimates, paths, extensions and usage logging straight
 * through to the engine.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using Toolbox;

namespace ExportComputerAVIAddonDll
{
    /// <summary>
    /// AVI addon
    /// </summary>
    public partial class ComputerAVIAddon : AddonUserControl
    {
        /// <summary>
        /// Duration handed in by the host. It stays 0 until SetTotalTalmedorDuration is called and
        /// reaches the engine only when an estimate is requested.
        /// </summary>
        float           m_fTotalTalmedorDuration;

        /// <summary>
        /// Kept so that a later click can close an earlier dialog before creating a new one.
        /// </summary>
        AdvanceSettings advSettingsWin = null;
      

        /// <summary>
        /// A shared formatter whose NumberDecimalDigits is switched to 1 for the sample-rate text
        /// and set back to 2 afterwards. A new NumberFormatInfo uses '.' as its decimal separator,
        /// so this text does not follow the UI culture.
        /// </summary>
        NumberFormatInfo nfInfo = new NumberFormatInfo();

        /// <summary>
        /// Starts at 3, which is neither 1 nor 2. The first SetTalmedorAspectInfo call with either of
        /// those therefore counts as a change and resets the frame size.
        /// </summary>
        int m_nAspectRatio = 3;

       

        public ComputerAVIAddon()
        {
            InitializeComponent();
            TxtBlkTip.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// advanced setting button clicked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            // Closes any dialog left from an earlier click before the reference is replaced.
            if (advSettingsWin != null)
                advSettingsWin.Close();

            advSettingsWin = new AdvanceSettings();
            // The owner is found in two steps: from this control up to the nearest UserControl,
            // then from there up to the nearest Dialog. The settings window then centers on that
            // host dialog.
            UserControl userControl = VisualTreeWalker.FindVisualParent<UserControl>(this);
            Dialog parentWindow = VisualTreeWalker.FindVisualParent<Dialog>(userControl);
            advSettingsWin.Owner = parentWindow;
            advSettingsWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            advSettingsWin.ShowInTaskbar = false;
            advSettingsWin.ShowDialog();

            //show the new settings
            if (advSettingsWin._blSettingChanged)
            {
                // The values are read back from the engine rather than from the dialog, because
                // the dialog only stored list indices.
                float fFrameRate;
                SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatFrameRate(out fFrameRate);

                uint nFrameWidth;
                SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatWidth(out nFrameWidth);

                uint nFrameHeight;
                SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatHeight(out nFrameHeight);

                VideoSettingLabel.Text = Properties.Resources.ComputerAVIAddonVideoSettingLabelContent + nFrameWidth.ToString() + " x " + nFrameHeight.ToString() + ", " + fFrameRate.ToString() + " fps";

                uint nSampleRate;
                float fSampleRate;
                SaveEngine.m_ExportComputerAVIEngine.GetAudioFormatSampleRate(out nSampleRate);
                // Converts Hz to kHz as a float; for example, 44100 becomes 44.1 and 48000 becomes
                // 48.0 once formatted with one decimal.
                fSampleRate = (float)(nSampleRate / 1000.0);

                uint nChannel;
                string szChannel;
                SaveEngine.m_ExportComputerAVIEngine.GetAudioFormatChannel(out nChannel);
                // 1 maps to mono and 2 to stereo; any other channel count shows the unknown text.
                switch (nChannel)
                {
                    case 1:
                        szChannel = Properties.Resources.ComputerAVIAddonChannelMonoString;
                        break;
                    case 2:
                        szChannel = Properties.Resources.ComputerAVIAddonChannelStereoString;
                        break;
                    default:
                        szChannel = Properties.Resources.ComputerAVIAddonChannelUnknownString;
                        break;
                }
                // The "f" format takes its digit count from NumberDecimalDigits, so this gives one
                // decimal; the value is reset to 2 right afterwards.
                nfInfo.NumberDecimalDigits = 1;
                String szAudioLabelContent = Properties.Resources.ComputerAVIAddonLabelAudioContentFormat(fSampleRate.ToString("f", nfInfo), szChannel);
                nfInfo.NumberDecimalDigits = 2;
                LabelAudio.Text = szAudioLabelContent;

                // Reached only when the dialog reported a change, and passes an empty EventArgs.
                OnSettingsUpdated(new EventArgs());

            }
            

        }

        public void IsComputerAddon()
        {

        }

        public void SetTotalTalmedorDuration(float fDur)
        {
            m_fTotalTalmedorDuration = fDur;
        }

         
        //set the aspect ratio and the relative video arrtibutes
        public void SetTalmedorAspectInfo(int nARInfo)
        {
            // The previous ratio decides below whether the frame size must be reset.
            int nPreAspectRatio = m_nAspectRatio;

            m_nAspectRatio = nARInfo;

            // The engine receives the ratio on every call, even when it is unchanged; only the
            // frame-size reset depends on a change.
            SaveEngine.m_ExportComputerAVIEngine.SetAspectRatioType((uint)m_nAspectRatio);

            // Runs after m_nAspectRatio is updated, because it reads that field.
            UpdateWideScreenTips();

            if (nARInfo != nPreAspectRatio)
            {
                uint nWidth,nHeight;
                // 1 selects the 16:9 default size; every other value, including 2, selects the 4:3
                // default.
                if (1 == nARInfo)
                {
                    SaveEngine.m_ExportComputerAVIEngine.GetDefaultWidth169(out nWidth);
                    SaveEngine.m_ExportComputerAVIEngine.GetDefaultHeight169(out nHeight);
                }
                else
                {
                    SaveEngine.m_ExportComputerAVIEngine.GetDefaultWidth43(out nWidth);
                    SaveEngine.m_ExportComputerAVIEngine.GetDefaultHeight43(out nHeight);
                }

                // This replaces any frame size chosen earlier in the advanced dialog.
                SaveEngine.m_ExportComputerAVIEngine.SetVideoFormatWidth(nWidth);
                SaveEngine.m_ExportComputerAVIEngine.SetVideoFormatHeight(nHeight);

                string szVideoFormat = Properties.Resources.ComputerAVIAddonVideoSettingLabelContent;
                szVideoFormat += nWidth.ToString() + " x " + nHeight.ToString();

                uint nReal16_9_Width, nReal16_9_Height;
                float fFrameRate;

                // For ratio 2 the label reads "W x H(4:3), W2 x H2(16:9), R fps", where W2 x H2 is
                // the 16:9 default size; for other ratios it reads "W x H, R fps".
                if (2 == nARInfo)
                {
                    szVideoFormat += "(4:3), ";
                    SaveEngine.m_ExportComputerAVIEngine.GetDefaultWidth169(out nReal16_9_Width);
                    SaveEngine.m_ExportComputerAVIEngine.GetDefaultHeight169(out nReal16_9_Height);
                    szVideoFormat += nReal16_9_Width.ToString() + " x " + nReal16_9_Height.ToString() + "(16:9)";
                }
                szVideoFormat += ", ";
                    
                // Only width and height were set above, so the frame rate shown is whatever the
                // engine currently holds.
                SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatFrameRate(out fFrameRate);
                szVideoFormat += fFrameRate.ToString() + " fps";

                VideoSettingLabel.Text = szVideoFormat;

            }

            
        }

        //get the estimate movee file size, calculate the size use total talmedor duration.
        public float GetEstimateTalmedorSize()
        {
            float fSize = 0;
            // The duration is pushed immediately before the estimate, so the estimate uses the
            // latest value given to SetTotalTalmedorDuration, or 0 if none was given.
            SaveEngine.m_ExportComputerAVIEngine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportComputerAVIEngine.GetEstimateFileSize(out fSize);

            return fSize;
        }

        //judge if is a hdtv file, called by UI layer
        public void GetIsSaveHdFile(out bool bIsSaveHdFile)
        {
            uint nFrameHeight;
            SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatHeight(out nFrameHeight);

            // Only these two heights count as HD, and width is not checked; for example, 720 gives
            // true and 576 gives false.
            if (720 == nFrameHeight || 1080 == nFrameHeight)
            {
                bIsSaveHdFile = true;
            }
            else
            {
                bIsSaveHdFile = false;
            }

        } 
        
        //do the video setting store.
        public bool CheckBeforeStartSave()
        {
            // Always returns true; storing the settings in the engine is the only work done.
            SaveEngine.m_ExportComputerAVIEngine.StoreSaveSettings();

            return true;
        }

        public void GetSaveSettingsFile(out String sPath)
        {
            SaveEngine.m_ExportComputerAVIEngine.GetSaveSettingsFile(out sPath);
        }

        //get the extension string for the movee
        public String GetSaveExtension()
        {
            // The ".avi" value is replaced by whatever the engine returns through the out
            // parameter.
            String sExtension = ".avi";
            SaveEngine.m_ExportComputerAVIEngine.GetTalmedorExtension(out sExtension);
            return sExtension;
        }

        //return the writer clsid
        public string GetWriterCLSID()
        {
            // Returns a fixed identifier string without asking the engine.
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";
        }

        public void LogUsageProfile(uint nTalmedorCount, string bstFilePath)
        {
            SaveEngine.m_ExportComputerAVIEngine.LogUsageProfile(nTalmedorCount, bstFilePath);

        }


         
        /// <summary>
        /// Show or hide the change settings label according to the aspect ratio.
        /// </summary>
        private void UpdateWideScreenTips()
        {
            int nARInfo = m_nAspectRatio;

            // The change-settings label is hidden only for ratio 2; for 1, for the starting value
            // 3 and for any other value it is visible.
            if (2 == nARInfo)
            {
                LabelChangeSettings.Visibility = Visibility.Hidden;
            }
            else
            {
                LabelChangeSettings.Visibility = Visibility.Visible;
            }
        }


         
        /// <summary>
        /// control loaded event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {

        }

        public void SetResourcesCulture(CultureInfo ci)
        {
            // Sets the culture for later lookups through Properties.Resources, which includes the
            // label strings built by InitSettings and by the dialog handler.
            Properties.Resources.Culture = ci;
        }

        /// <summary>
        /// Initialize the save settings and show the current video and audio format.
        /// </summary>
        public void InitSettings()
        {
            // Must come before the reads below, so the labels show the initialized format.
            SaveEngine.m_ExportComputerAVIEngine.InitSaveSettings();

            // Sets the formatter's resting value; the audio label switches it to 1 and then back.
            nfInfo.NumberDecimalDigits = 2;

            // Reads m_nAspectRatio, which is still 3 unless SetTalmedorAspectInfo has already run,
            // so in that case the label is visible.
            UpdateWideScreenTips();

            float fFrameRate;
            SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatFrameRate(out fFrameRate);

            uint nFrameWidth;
            SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatWidth(out nFrameWidth);

            uint nFrameHeight;
            SaveEngine.m_ExportComputerAVIEngine.GetVideoFormatHeight(out nFrameHeight);

            VideoSettingLabel.Text = Properties.Resources.ComputerAVIAddonVideoSettingLabelContent + nFrameWidth.ToString() + " x " + nFrameHeight.ToString() + ", " + fFrameRate.ToString() + " fps";
             
            uint nSampleRate;
            float fSampleRate;
            SaveEngine.m_ExportComputerAVIEngine.GetAudioFormatSampleRate(out nSampleRate);
            // Uses the same kHz conversion and one-decimal formatting as after the dialog; for
            // example, 32000 is shown as "32.0".
            fSampleRate = (float)(nSampleRate / 1000.0);

            uint nChannel;
            string szChannel;
            SaveEngine.m_ExportComputerAVIEngine.GetAudioFormatChannel(out nChannel);
            // The same channel mapping as after the dialog: 1 is mono, 2 is stereo, anything else
            // is unknown.
            switch (nChannel)
            {
                case 1:
                    szChannel = Properties.Resources.ComputerAVIAddonChannelMonoString;
                    break;
                case 2:
                    szChannel = Properties.Resources.ComputerAVIAddonChannelStereoString;
                    break;
                default:
                    szChannel = Properties.Resources.ComputerAVIAddonChannelUnknownString;
                    break;
            }
            nfInfo.NumberDecimalDigits = 1;
            String szAudioLabelContent = Properties.Resources.ComputerAVIAddonLabelAudioContentFormat(fSampleRate.ToString("f", nfInfo), szChannel);
            nfInfo.NumberDecimalDigits = 2;
            LabelAudio.Text = szAudioLabelContent;

        }
    }
}
