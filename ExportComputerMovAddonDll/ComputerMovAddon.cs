#region Using Directives
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Toolbox;
using ExportComputerMovAddonLib;
using System.Threading;
using System.Globalization;
#endregion

namespace ExportComputerMovAddonDll
{
    public partial class ComputerMovAddon : AddonUserControl
    {
        #region Private Variables
		/// <summary>
		/// Stays 0 until SetTotalTalmedorDuration is called. GetEstimateTalmedorSize sends it to the
		/// engine before every estimate.
		/// </summary>
		float m_fTotalTalmedorDuration = 0.0f;
        /// <summary>
        /// Starts as neither 1 nor 2, so the first SetTalmedorAspectInfo call with 1 or 2 counts as a
        /// change and applies the default frame size.
        /// </summary>
        int m_nAspectRatio = 3;
        /// <summary>
        /// Created in InitSettings, so InitSettings must run before SetTalmedorAspectInfo or the
        /// settings display. A new NumberFormatInfo does not follow the UI culture, so numbers
        /// always use "." as the decimal separator.
        /// </summary>
        NumberFormatInfo nfInfo;
        AdvanceSettings advSettingWin;
        bool _bInComputerTab = false;
        #endregion

        #region Constructor
        public ComputerMovAddon()
        {
            this.InitializeComponent();
            
            // Insert code required on object creation below this point.
            TxtBlkTip.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Defines checks to see if user control is for computer movee save or not
        /// </summary>
        public void IsComputerAddon()  //Declared to check from ptoolbox.dll
        {
            //this function is just define to have the check that the specific user control called is for computer movie save
        }

        /// <summary>
        /// Handles the loading of the tab
        /// </summary>
        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Function to initilize setting required for this addon
        /// </summary>
        public void InitSettings()
        {
            SaveEngine.m_ExportComputerMovEngine.SetLanguage(Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName);
            SaveEngine.m_ExportComputerMovEngine.InitSaveSettings();

            // Sets whether the change-settings link is shown, based on the aspect ratio stored at
            // this point.
            UpdateWideScreenTips();

            nfInfo = new NumberFormatInfo();
            // Format "f" takes its digit count from here: 25 shows as "25.00" and 29.97 as
            // "29.97".
            nfInfo.NumberDecimalDigits = 2;

            DisplayVideoAudioSettings();
        }

        /// <summary>
        /// Update Wide Aspect Ratio Tooltip
        /// </summary>
        private void UpdateWideScreenTips()
        {
            int nWAspectRatio = m_nAspectRatio;
            
            // With aspect type 2 the link is Hidden, not Collapsed, so it still keeps its space in
            // the layout.
            if (nWAspectRatio == 2)
            {
                LabelChangeSettings.Visibility = Visibility.Hidden;
            }
            else
            {
                LabelChangeSettings.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Displays the current video and audio settings
        /// </summary>
        private void DisplayVideoAudioSettings()
        {
            string sVideoSetting, sAudioSetting, sChannel, sVideoCompressor, sAudioCompressor;
            UInt32 iSelectedVideoCompressor, iSelectedAudioCompressor;
            float fFrameRate = 0.0f;
            UInt32 iWidth = 0, iHeight = 0, iSampleRate = 0, iSampleSize = 0, iChannel = 0;
            

            SaveEngine.m_ExportComputerMovEngine.GetVideoFormatFrameRate(out fFrameRate);
            SaveEngine.m_ExportComputerMovEngine.GetVideoFormatWidth(out iWidth);
            SaveEngine.m_ExportComputerMovEngine.GetVideoFormatHeight(out iHeight);

            SaveEngine.m_ExportComputerMovEngine.GetAudioFormatSampleRate(out iSampleRate);
            SaveEngine.m_ExportComputerMovEngine.GetAudioFormatSampleSize(out iSampleSize);
            SaveEngine.m_ExportComputerMovEngine.GetAudioFormatChannel(out iChannel);

            SaveEngine.m_ExportComputerMovEngine.GetSelectedVideoCompressor(out iSelectedVideoCompressor);
            SaveEngine.m_ExportComputerMovEngine.GetVideoCompressorAt(iSelectedVideoCompressor, out sVideoCompressor);

            SaveEngine.m_ExportComputerMovEngine.GetSelectedAudioCompressor(out iSelectedAudioCompressor);
            SaveEngine.m_ExportComputerMovEngine.GetAudioCompressorAt(iSelectedAudioCompressor, out sAudioCompressor);

            // Only 1 and 2 channels have their own text. Any other count shows the unknown text.
            switch (iChannel)
            {
                case 1: //Mono
                    sChannel = Properties.Resources.ExportComputerMovAddonDllMonoText;
                    break;
                case 2: //Stereo
                    sChannel = Properties.Resources.ExportComputerMovAddonDllStereoText;
                    break;
                default: //Unknown
                    sChannel = Properties.Resources.ExportComputerMovAddonDllUnknownText;
                    break;
            }

            // Converts Hz to kHz with a floating-point divide, for example 44100 becomes 44.1.
            float fSampleRate = (float)(iSampleRate / 1000.0);

            sVideoSetting = Properties.Resources.ExportComputerMovAddonDllVideoText + sVideoCompressor + ", " + iWidth + " x " + iHeight + ", " + fFrameRate.ToString("f", nfInfo) + Properties.Resources.ExportComputerMovAddonDllfpsText;
            // nfInfo is shared, so the audio line switches to one digit ("44.1") and then goes
            // back to two digits for the frame-rate text built elsewhere.
            nfInfo.NumberDecimalDigits = 1;
            sAudioSetting = Properties.Resources.ExportComputerMovAddonDllAudioText + sAudioCompressor + ", " + fSampleRate.ToString("f", nfInfo) + Properties.Resources.ExportComputerMovAddonDllkHzText + sChannel;
            nfInfo.NumberDecimalDigits = 2;
            VideoSettingLabel.Text = sVideoSetting;
            LabelAudio.Text = sAudioSetting;
        }

        /// <summary>
        /// Opens the advanced settings dialog
        /// </summary>
        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            // A closed WPF window cannot be shown again, so each click builds a new dialog.
            if (advSettingWin != null)
                advSettingWin.Close();
            advSettingWin = new AdvanceSettings();
            advSettingWin.BInComputerTab = _bInComputerTab;

            //Dialogbox parent holds this user control
            UserControl userControl = VisualTreeWalker.FindVisualParent<UserControl>(this);

            // The owner is the Dialog around the enclosing UserControl, so CenterOwner centres on
            // the host dialog.
            Dialog parentDlg = VisualTreeWalker.FindVisualParent<Dialog>(userControl);

            advSettingWin.Owner = parentDlg;
            advSettingWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            advSettingWin.ShowInTaskbar = false;
            // Modal call: blIsChanged is read only after the user closes the dialog.
            advSettingWin.ShowDialog();
            // The display refresh and the OnSettingsUpdated event happen only when the dialog
            // reports a change.
            if (advSettingWin.blIsChanged)
            {
                DisplayVideoAudioSettings();
                OnSettingsUpdated(new EventArgs());
            }

        }

        /// <summary>
        /// This flag is passed to the dialog's LoadAdvancedSetting and to LogUsageProfile.
        /// </summary>
        public void SetInComputerTab(bool bInComputerTab)
        {
            _bInComputerTab = bInComputerTab;
        }
        /// <summary>
		/// Function to to set the Movie Duration.
		/// </summary>
		/// <param name="fDur">total movie duration</param>
		public void SetTotalTalmedorDuration(float fDur)
		{
			m_fTotalTalmedorDuration = fDur;
		}

        /// <summary>
        /// Function to set the Movie Aspect info
        /// </summary>
        /// <param name="nARInfo">movie aspect ratio</param>
        public void SetTalmedorAspectInfo(int nARInfo)
        {
            // The engine and the link visibility are updated on every call, but the frame size is
            // reset only when the value differs from the previous one.
            int iOldAspect = m_nAspectRatio;
            m_nAspectRatio = nARInfo;
            //Set it in engine
            SaveEngine.m_ExportComputerMovEngine.SetAspectRatioType((uint)m_nAspectRatio);
            UpdateWideScreenTips();
            if (nARInfo != iOldAspect)
            {
                nfInfo.NumberDecimalDigits = 2;
                UInt32 iWidth, iHeight;
                // Type 1 takes the 16:9 defaults. Every other value takes the 4:3 defaults.
                if(1 == nARInfo)
                {
                    SaveEngine.m_ExportComputerMovEngine.GetDefaultWidth169(out iWidth);
                    SaveEngine.m_ExportComputerMovEngine.GetDefaultHeight169(out iHeight);
                }
                else
                {
                    SaveEngine.m_ExportComputerMovEngine.GetDefaultWidth43(out iWidth);
                    SaveEngine.m_ExportComputerMovEngine.GetDefaultHeight43(out iHeight);
                }

                SaveEngine.m_ExportComputerMovEngine.SetVideoFormatWidth(iWidth);
                SaveEngine.m_ExportComputerMovEngine.SetVideoFormatHeight(iHeight);

                float frameRate = 0.0f;
                string sVideoSetting;
                // This text leaves out the compressor name, unlike DisplayVideoAudioSettings. Type
                // 2 lists both sizes, for example "W x H(4:3), W2 x H2(16:9), 25.00" followed by
                // the fps text.
                sVideoSetting = Properties.Resources.ExportComputerMovAddonDllVideoText + iWidth + " x " + iHeight;

                if (2 == nARInfo)
                {
                    sVideoSetting += "(4:3), ";
                    uint iWideWidth, iWideHeight;
                    SaveEngine.m_ExportComputerMovEngine.GetDefaultWidth169(out iWideWidth);
                    SaveEngine.m_ExportComputerMovEngine.GetDefaultHeight169(out iWideHeight);
                    sVideoSetting += iWideWidth + " x " + iWideHeight + "(16:9)";
                }
                sVideoSetting += ", ";
                SaveEngine.m_ExportComputerMovEngine.GetVideoFormatFrameRate(out frameRate);
                sVideoSetting += frameRate.ToString("f", nfInfo) + Properties.Resources.ExportComputerMovAddonDllfpsText;
                VideoSettingLabel.Text = sVideoSetting;
            }
        }

        /// <summary>
        /// Function to get the estimated movie file size
        /// </summary>
        /// <returns>estimated file size</returns>
        public float GetEstimateTalmedorSize()
        {
            float estTalmedorSize = 0.0f;
            SaveEngine.m_ExportComputerMovEngine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportComputerMovEngine.GetEstimateFileSize(out estTalmedorSize);
            return estTalmedorSize;
        }

        /// <summary>
        /// Function to find if Movee Will creates HD file or not
        /// </summary>
        /// <param name="bIsSaveHdFile"></param>
        public void GetIsSaveHdFile(out bool bIsSaveHdFile)
        {
            UInt32 uiHeight;
            SaveEngine.m_ExportComputerMovEngine.GetVideoFormatHeight(out uiHeight);
            // Only heights of exactly 720 or 1080 count as HD. Any other height, such as 1088,
            // does not.
            if ((720u == uiHeight) || (1080u == uiHeight))
            {
                bIsSaveHdFile = true;
            }
            else
            {
                bIsSaveHdFile = false;
            }
        }

        /// <summary>
        /// Function to check before start save
        /// </summary>
        public bool CheckBeforeStartSave()
        {
            SaveEngine.m_ExportComputerMovEngine.StoreSaveSettings();
            // The settings are always stored first, and the result is always true.
            return true;
        }

        /// <summary>
        /// Function to get the save settings file
        /// </summary>
        /// <param name="sPath"></param>
        public void GetSaveSettingsFile(out string sPath)
        {
            SaveEngine.m_ExportComputerMovEngine.GetSaveSettingsFile(out sPath);
        }

        /// <summary>
        /// Function to get extention
        /// </summary>
        public string GetSaveExtension()
        {
            string strTalmedorExt = ".mov"; // As we store extension accordingly so no need to modify the extension further

            SaveEngine.m_ExportComputerMovEngine.GetTalmedorExtension(out strTalmedorExt);
            return strTalmedorExt;
        }

        /// <summary>
        /// Function to get CLSID of writer.
        /// </summary>
        /// <returns>CLSID Of Save engine</returns>
        public string GetWriterCLSID()
        {
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";
        }

        /// <summary>
        /// Function to log usage profile
        /// </summary>
        /// <param name="nTalmedorCount"></param>
        /// <param name="bstFilePath"></param>
        public void LogUsageProfile(uint nTalmedorCount, String bstFilePath)
        {            
            SaveEngine.m_ExportComputerMovEngine.LogUsageProfile(nTalmedorCount, bstFilePath, _bInComputerTab);
        }

        /// <summary>
        /// Set Resources Culture based on current die cuture.
        /// </summary>
        /// <param name="ci">Current UI Cuture</param>
        public void SetResourcesCulture(CultureInfo ci)
        {
            // This affects lookups made from now on. x:Static texts already placed in loaded XAML
            // keep their old language.
            Properties.Resources.Culture = ci;
        }
        #endregion
    }

    /// <summary>
    /// Holds one static engine instance, shared by the panel and the dialog, so the dialog's
    /// choices are the ones the panel reads back. It is created the first time SaveEngine is used.
    /// </summary>
    internal class SaveEngine
    {
        public static MVExportComputerMovAddon m_ExportComputerMovEngine = new ExportComputerMovAddonLib.MVExportComputerMovAddonClass();

        public SaveEngine()
        {            

        }
    }
}
