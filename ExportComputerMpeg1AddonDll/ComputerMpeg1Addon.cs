/*
 * User control for the MPEG-1 computer export option. It passes values from its host to the engine
 * shared through SaveEngine and shows the resulting video settings in VideoSettingLabel. The host
 * pushes the tab, duration and aspect ratio through the Set methods. A change of aspect resets the
 * engine's frame size to the 4:3 or 16:9 defaults and rebuilds the label. InitSettings builds the
 * label from the engine's selected size, or from width, height and frame rate when that size is
 * blank. The change-settings link opens AdvanceSettings modally, then relabels and raises
 * OnSettingsUpdated.
 */
namespace ExportComputerMpeg1AddonDll
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Toolbox;

    /// <summary>
    /// ComputerMpeg1Addon control for ComputerMpeg1 Export addon 
    /// </summary>
    public partial class ComputerMpeg1Addon : AddonUserControl
    {
        #region Members
        /// <summary>
        /// Starts at 3, so the first SetTalmedorAspectInfo call with 1 or 2 counts as a change and
        /// resets the frame size.
        /// </summary>
        private int m_nAspectRatio = 3;
        /// <summary>
        /// Kept here and sent to the engine only when an estimate is requested.
        /// </summary>
        private float m_fTotalTalmedorDuration;
        /// <summary>
        /// Passed on to AdvanceSettings and to LogUsageProfile.
        /// </summary>
        private bool _bInComputerTab;
        #endregion

        /// <summary>
        /// Implements the IsComputerAddon() method
        /// </summary>
        public void IsComputerAddon()
        {
        }

        public void SetInComputerTab(bool bInComputerTab)
        {
            _bInComputerTab = bInComputerTab;
        }

        public void SetTotalTalmedorDuration(float fDur)
        {
            m_fTotalTalmedorDuration = fDur;
        }

        public void SetTalmedorAspectInfo(int nARInfo)
        {
            int oldAR = m_nAspectRatio;
            m_nAspectRatio = nARInfo;
            // The engine gets the type on every call, changed or not; only the frame-size reset
            // below depends on a change.
            SaveEngine.m_ExportComputerMpeg1Engine.SetAspectRatioType((UInt32)m_nAspectRatio);

            // Reads m_nAspectRatio, so it must run after the field is updated above.
            UpdateWideScreenTips();

            if (nARInfo != oldAR)
            {
                UInt32 nDefaultWidth;
                UInt32 nDefaultHeight;

                // Aspect 1 takes the 16:9 defaults; any other value, including 2, takes the 4:3
                // ones.
                if (1 == nARInfo)
                {
                    SaveEngine.m_ExportComputerMpeg1Engine.GetDefaultWidth169(out nDefaultWidth);
                    SaveEngine.m_ExportComputerMpeg1Engine.GetDefaultHeight169(out nDefaultHeight);
                }
                else
                {
                    SaveEngine.m_ExportComputerMpeg1Engine.GetDefaultWidth43(out nDefaultWidth);
                    SaveEngine.m_ExportComputerMpeg1Engine.GetDefaultHeight43(out nDefaultHeight);
                }

                SaveEngine.m_ExportComputerMpeg1Engine.SetVideoFormatWidth(nDefaultWidth);
                SaveEngine.m_ExportComputerMpeg1Engine.SetVideoFormatHeight(nDefaultHeight);

                string strText = global::ExportComputerMpeg1AddonDll.Properties.Resources.ExportComputerMpeg1AddonDllVideoText;
                strText += nDefaultWidth.ToString() + " x " + nDefaultHeight.ToString();

                // For 2 the label shows both pairs, e.g. "A x B(4:3), C x D(16:9), " followed by
                // the frame rate, while the engine keeps the 4:3 pair set above.
                if (2 == nARInfo)
                {
                    strText += "(4:3), ";
                    SaveEngine.m_ExportComputerMpeg1Engine.GetDefaultWidth169(out nDefaultWidth);
                    SaveEngine.m_ExportComputerMpeg1Engine.GetDefaultHeight169(out nDefaultHeight);
                    strText += nDefaultWidth.ToString() + " x " + nDefaultHeight.ToString() + "(16:9)";
                }

                strText += ", ";

                float fFrameRate;
                SaveEngine.m_ExportComputerMpeg1Engine.GetVideoFormatFrameRate(out fFrameRate);
                strText += fFrameRate.ToString() + global::ExportComputerMpeg1AddonDll.Properties.Resources.ExportComputerMpeg1AddonDllfpsText;

                VideoSettingLabel.Text = strText;
            }
        }

        /// <summary>
        /// The duration must be pushed before asking for the estimate. It is 0 until
        /// SetTotalTalmedorDuration has been called.
        /// </summary>
        public float GetEstimateTalmedorSize()
        {
            // Ask the engine to estimate talmedor size
            float fTalmedorSize = 0.0f;
            SaveEngine.m_ExportComputerMpeg1Engine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportComputerMpeg1Engine.GetEstimateFileSize(out fTalmedorSize);

            return fTalmedorSize;
        }

        public bool CheckBeforeStartSave()
        {
            // Stores the settings with the engine and always returns true, so this check never
            // stops a save.
            SaveEngine.m_ExportComputerMpeg1Engine.StoreSaveSettings();
            return true;
        }

        public void GetSaveSettingsFile(out string sPath)
        {
            SaveEngine.m_ExportComputerMpeg1Engine.GetSaveSettingsFile(out sPath);
        }

        public string GetSaveExtension()
        {
            string strVal = ".mpg";
            // The out parameter overwrites ".mpg", so the engine's extension is what is returned.
            SaveEngine.m_ExportComputerMpeg1Engine.GetTalmedorExtension(out strVal);
            return strVal;
        }

        public string GetWriterCLSID()
        {
            // Returns the same fixed GUID string on every call.
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";
        }

        public void LogUsageProfile(UInt32 nTalmedorCount, string bstFilePath)
        {
            SaveEngine.m_ExportComputerMpeg1Engine.LogUsageProfile(nTalmedorCount, bstFilePath, _bInComputerTab);
        }

        public void SetResourcesCulture(System.Globalization.CultureInfo ci)
        {
            // Affects every later resource lookup, including the label texts built in this
            // control.
            global::ExportComputerMpeg1AddonDll.Properties.Resources.Culture = ci;
        }

        public ComputerMpeg1Addon()
        {
            this.InitializeComponent();
            // Nothing else in this control makes the tip visible again.
            TxtBlkTip.Visibility = Visibility.Collapsed;
        }

        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            AdvanceSettings wndAdvSettings = new AdvanceSettings();
            wndAdvSettings.BInComputerTab = _bInComputerTab;
            wndAdvSettings.ShowInTaskbar = false;

            // Walks up to the nearest UserControl ancestor and then to the Dialog above it; that
            // Dialog becomes the owner, so the settings window centres over it.
            UserControl uc = VisualTreeWalker.FindVisualParent<UserControl>(this);
            Dialog dlg = VisualTreeWalker.FindVisualParent<Dialog>(uc);
            wndAdvSettings.Owner = dlg;
            wndAdvSettings.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Blocks until the window closes. The label below is rebuilt from what the engine now
            // holds, whether OK was clicked or not.
            wndAdvSettings.ShowDialog();

            UInt32 nSelectedVideoSize;
            SaveEngine.m_ExportComputerMpeg1Engine.GetSelectedVideoSize(out nSelectedVideoSize);

            string bstFrameSize;
            SaveEngine.m_ExportComputerMpeg1Engine.GetVideoSizeAt(nSelectedVideoSize, out bstFrameSize);

            VideoSettingLabel.Text = Properties.Resources.ExportComputerMpeg1AddonDllVideoText + bstFrameSize;

            // Raised after relabelling, so listeners see the updated settings.
            OnSettingsUpdated(new EventArgs());
        }

        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {
        }

        public void InitSettings()
        {
            // Runs first so that the selected size read next comes from the initialised settings.
            SaveEngine.m_ExportComputerMpeg1Engine.InitSaveSettings();
            UInt32 nSelectedVideoSize;
            SaveEngine.m_ExportComputerMpeg1Engine.GetSelectedVideoSize(out nSelectedVideoSize);

            string bstFrameSize;
            SaveEngine.m_ExportComputerMpeg1Engine.GetVideoSizeAt(nSelectedVideoSize, out bstFrameSize);
            // A null or whitespace-only size name falls back to the engine's raw width, height and
            // frame rate.
            if (bstFrameSize == null || bstFrameSize.Trim() == "")
            {
                UInt32 nWidth;
                UInt32 nHeight;
                SaveEngine.m_ExportComputerMpeg1Engine.GetVideoFormatHeight(out nHeight);
                SaveEngine.m_ExportComputerMpeg1Engine.GetVideoFormatWidth(out nWidth);

                float fFrameRate;
                SaveEngine.m_ExportComputerMpeg1Engine.GetVideoFormatFrameRate(out fFrameRate);

                VideoSettingLabel.Text = global::ExportComputerMpeg1AddonDll.Properties.Resources.ExportComputerMpeg1AddonDllVideoText + nWidth.ToString() + " x " + nHeight.ToString() + ", " + fFrameRate.ToString() + global::ExportComputerMpeg1AddonDll.Properties.Resources.ExportComputerMpeg1AddonDllfpsText;
            }
            else
            {
                VideoSettingLabel.Text = global::ExportComputerMpeg1AddonDll.Properties.Resources.ExportComputerMpeg1AddonDllVideoText + bstFrameSize;
            }
            // Until SetTalmedorAspectInfo is called the aspect value is still 3, so the
            // change-settings label shows.
            UpdateWideScreenTips();
        }

        private void UpdateWideScreenTips()
        {
            // Aspect 2 hides the change-settings label and any other value shows it; Hidden keeps
            // its layout space.
            if (2 == m_nAspectRatio)
            {
                LabelChangeSettings.Visibility = Visibility.Hidden;
            }
            else
            {
                LabelChangeSettings.Visibility = Visibility.Visible;
            }
        }
    }
}
