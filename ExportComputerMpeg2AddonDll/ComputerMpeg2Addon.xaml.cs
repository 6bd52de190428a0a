/*
 * Shows the current video and audio export settings as label text and keeps them in step with the
 * shared engine in SaveEngine. InitSettings fills both labels when the control loads. The
 * change-settings link opens AdvanceSettings as a modal dialog, refreshes the labels from the
 * engine if the dialog flagged a change, and then calls OnSettingsUpdated. SetTalmedorAspectInfo
 * passes the aspect index to the engine and resets the default frame size when the index changes.
 * The duration stored by SetTotalTalmedorDuration is handed to the engine only when
 * GetEstimateTalmedorSize asks for an estimate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Toolbox;


using ExportComputerMpeg2AddonDll.Properties;

using System.Globalization;


namespace ExportComputerMpeg2AddonDll
{
    /// <summary>
    /// Interaction logic for ComputerMpeg2Addon.xaml
    /// </summary>
    public partial class ComputerMpeg2Addon : AddonUserControl
    {

        //media time of talmedor
        private float m_fTotalTalmedorDuration;
        public void IsComputerAddon()
        {
        }

        //aspect ratio info
        private int     m_nAspectRatio = 3;  //index of talmedorConstants.ResolutionAspectType. don't set a wrong ratio type

        /// <summary>
        /// With NumberDecimalDigits set to 1, the "f" format used for the audio label prints one
        /// decimal, so 44100 Hz shows as "44.1" and 48000 Hz as "48.0". A new NumberFormatInfo
        /// keeps "." as the separator whatever the user's culture is.
        /// </summary>
        NumberFormatInfo nfInfo;
        //the only constructor
        public ComputerMpeg2Addon()
        {
            InitializeComponent();
            // The tip starts collapsed, so it takes no layout space.
            TxtBlkTip.Visibility = Visibility.Collapsed;

            nfInfo = new NumberFormatInfo();
            nfInfo.NumberDecimalDigits = 1;
        }

        //*************************************************************************
        /// <summary>
        /// open advance setting window to change the output settings
        /// </summary>
        //*************************************************************************
        private AdvanceSettings advSettingsWin;

        private void hyplnkChangeSettings_Click(object sender, RoutedEventArgs e)
        {
            // Any earlier dialog held in the field is closed before a new one replaces it.
            if (advSettingsWin != null)
            {
                advSettingsWin.Close();
            }

            advSettingsWin = new AdvanceSettings();
            // The owner is found by walking up the visual tree: first the enclosing UserControl,
            // then the Dialog above it. Without an owner, CenterOwner would have nothing to centre
            // on.
            UserControl talmedorExportParentUC = VisualTreeWalker.FindVisualParent<UserControl>(this);
            // get the dialog (talmedor Exporter win) from UsControl (AddonUC)
            Dialog oParentDialog = VisualTreeWalker.FindVisualParent<Dialog>(talmedorExportParentUC);
            advSettingsWin.Owner = oParentDialog;
            advSettingsWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            advSettingsWin.ShowInTaskbar = false;
            // ShowDialog blocks until the window closes. The dialog sets blIsChanged on Default or
            // on any selection change, not only on OK.
            advSettingsWin.ShowDialog();

            if (advSettingsWin.blIsChanged)
            {
                ////refresh text
                uint nIndex;
                // The labels are read back from the engine, not from the dialog's combo box, so
                // they show whatever selection the engine holds after the dialog closed.
                SaveEngine.m_ExportComputerMpeg2Engine.GetSelectedVideoSize(out nIndex);
                string sVideoSize;
                SaveEngine.m_ExportComputerMpeg2Engine.GetVideoSizeAt(nIndex, out sVideoSize);

                VideoSettingLabel.Text = Properties.Resources.ExportComputerMpeg2AddonDllVideoText + sVideoSize;

                DisplayTip();

                //_AudioChannelCount, _AudioSampleRate
                string sChannel;
                uint nChannel;
                SaveEngine.m_ExportComputerMpeg2Engine.GetAudioFormatChannel(out nChannel);

                uint nSampleRate;
                SaveEngine.m_ExportComputerMpeg2Engine.GetAudioFormatSampleRate( out nSampleRate);
               
                string sAudioSetting;
                // A channel count of 1 maps to mono and 2 to stereo. Any other count, including 0,
                // shows the unknown text.
                switch(nChannel)
                {
                case 1:
                    sChannel = Properties.Resources.ExportComputerMpeg2AddonDllMonoText;
                    break;

                case 2:
                    sChannel = Properties.Resources.ExportComputerMpeg2AddonDllStereoText;
                    break;

                default:
                    sChannel = Properties.Resources.ExportComputerMpeg2AddonDllUnknownText;
                    break;
                }

                //get sample rate in kHz
                float fSampleRate;
                // The sample rate arrives in Hz. Dividing by 1000f gives kHz as a float, so 22050
                // becomes 22.05, which the one-digit "f" format prints as a single decimal.
                fSampleRate = nSampleRate / 1000f;
                sAudioSetting = Properties.Resources.ExportComputerMpeg2AddonDllAudioText + fSampleRate.ToString("f", nfInfo)
                                + Properties.Resources.ExportComputerMpeg2AddonDllkHzText + sChannel;
                LabelAudio.Text = sAudioSetting;
            }



            // This is called after every close of the dialog, whether or not anything changed.
            OnSettingsUpdated(new EventArgs());
        }

        private void DisplayTip()
        {
            // An aspect index of 2 hides the change-settings label and every other index shows it.
            // Hidden keeps the label's space in the layout, unlike Collapsed.
            int nArType = m_nAspectRatio;
            if(nArType == 2)
            {
                LabelChangeSettings.Visibility = Visibility.Hidden;
            }
            else
            {
                LabelChangeSettings.Visibility = Visibility.Visible;            
            }
        }

        private void OnTabLoaded(object sender, RoutedEventArgs e)
        {
        }
        //////////////////////////////////////////////////////////
        public void SetTotalTalmedorDuration(float fDur)
        {
            // The duration is only stored here and goes to the engine in GetEstimateTalmedorSize.
            m_fTotalTalmedorDuration = fDur;
        }

        //*************************************************************************
        /// <summary>
        /// Default 4:3 normal size and 16:9 size, set the aspect ratio
        /// and call engine to reset the default frame size
        /// </summary>
        //*************************************************************************
        public void SetTalmedorAspectInfo( int nARInfo )
        {
            //save aspect info for output width & height
            int oldARInfo = m_nAspectRatio;

            // The field and the engine are updated on every call, even with the same value, but
            // default sizes are reset only when the index differs. Because the field starts at 3,
            // a first call with 3 keeps the engine's current size.
            m_nAspectRatio = nARInfo;

            SaveEngine.m_ExportComputerMpeg2Engine.SetAspectRatioType((uint)m_nAspectRatio);


            DisplayTip();

            if(nARInfo != oldARInfo)
            {
                uint width;
                uint height;

                //reset to default width & height
                if (1 == nARInfo)
                {
                    SaveEngine.m_ExportComputerMpeg2Engine.GetDefaultWidth169(out width);
                    SaveEngine.m_ExportComputerMpeg2Engine.GetDefaultHeight169(out height);
                }
                else
                {
                    SaveEngine.m_ExportComputerMpeg2Engine.GetDefaultWidth43(out width);
                    SaveEngine.m_ExportComputerMpeg2Engine.GetDefaultHeight43(out height);
                }

                //store to local variables  later will also get equal video frame size
                SaveEngine.m_ExportComputerMpeg2Engine.SetVideoFormatWidth(width); 
                // The engine holds the new size, and the label below is rebuilt from the same
                // width and height.
                SaveEngine.m_ExportComputerMpeg2Engine.SetVideoFormatHeight(height); 

                //display the info
                string sVideoSetting = Properties.Resources.ExportComputerMpeg2AddonDllVideoText
                                       + width.ToString() + " x " + height.ToString();

                sVideoSetting += ", ";
            //frame rate (unit: frame / seconds)
                float fFrameRate;
                SaveEngine.m_ExportComputerMpeg2Engine.GetVideoFormatFrameRate(out fFrameRate);
                // The frame rate uses float.ToString() with the current culture, unlike the audio
                // label, so under a comma-decimal culture 29.97 would appear as "29,97".
                sVideoSetting += fFrameRate.ToString() + " fps";
                VideoSettingLabel.Text = sVideoSetting;
            }
        }


        ///////////////////////////////////////////////////////////
        public float GetEstimateTalmedorSize()
        {
            float fSize = 0.0f;

            // The duration must be set before the estimate is requested, because the engine
            // computes the size from the value it holds at that moment.
            SaveEngine.m_ExportComputerMpeg2Engine.SetTotalTalmedorDuration(m_fTotalTalmedorDuration);
            SaveEngine.m_ExportComputerMpeg2Engine.GetEstimateFileSize( out fSize );
            return fSize;
        }

        /// <summary>
        /// initialize default settings while loading UC
        /// </summary>
        public void InitSettings()
        {
            // The engine must be initialised before any getter below is called.
            SaveEngine.m_ExportComputerMpeg2Engine.InitSaveSettings();

            //video info: frame size and frame rate
            uint nIndex;
            SaveEngine.m_ExportComputerMpeg2Engine.GetSelectedVideoSize(out nIndex);
            string sVideoSize;
            SaveEngine.m_ExportComputerMpeg2Engine.GetVideoSizeAt(nIndex, out sVideoSize);
            // When the engine returns no size string, or only whitespace, the label is built from
            // width, height and frame rate, giving text like "720 x 480, 25 fps".
            if(sVideoSize == null || sVideoSize.Trim() == "")
            {
                uint nHeight;
                SaveEngine.m_ExportComputerMpeg2Engine.GetVideoFormatHeight( out nHeight);
                uint nWidth;

                SaveEngine.m_ExportComputerMpeg2Engine.GetVideoFormatWidth( out nWidth);

                float fFrame;
                SaveEngine.m_ExportComputerMpeg2Engine.GetVideoFormatFrameRate( out fFrame);
                VideoSettingLabel.Text = Properties.Resources.ExportComputerMpeg2AddonDllVideoText
                    + nWidth + " x " + nHeight
                    + ", "
                    + fFrame + " fps"; //actualy here is frame rate with this unit
            }
            else
            {
                VideoSettingLabel.Text = Properties.Resources.ExportComputerMpeg2AddonDllVideoText + sVideoSize;
            }

            //_AudioChannelCount, _AudioSampleRate
            string sChannel;
            uint nChannel;
            SaveEngine.m_ExportComputerMpeg2Engine.GetAudioFormatChannel(out nChannel);

            uint nSampleRate;
            SaveEngine.m_ExportComputerMpeg2Engine.GetAudioFormatSampleRate( out nSampleRate);

            string sAudioSetting;

            switch( nChannel )
            {
                case 1:
                    sChannel = Properties.Resources.ExportComputerMpeg2AddonDllMonoText;
                    break;

                case 2:
                    sChannel = Properties.Resources.ExportComputerMpeg2AddonDllStereoText;
                    break;

                default:
                    sChannel = Properties.Resources.ExportComputerMpeg2AddonDllUnknownText;
                    break;
            }

            //get sample rate in kHz
            float fSampleRate;
            fSampleRate = nSampleRate / 1000f;
            sAudioSetting = Properties.Resources.ExportComputerMpeg2AddonDllAudioText + fSampleRate.ToString("f", nfInfo)
                                  + Properties.Resources.ExportComputerMpeg2AddonDllkHzText + sChannel;

            LabelAudio.Text = sAudioSetting;
           
        }

        ////////////////////////////////////////////////////////////
        public bool CheckBeforeStartSave()
        {
            // Settings are stored with the engine, and the method returns true in every case.
            SaveEngine.m_ExportComputerMpeg2Engine.StoreSaveSettings();
            return true;
        }


        /// ////////////////////////////////////////////////////////
        /// <summary>
        /// return the path in string where stored he all settings of USER
        /// </summary>
        public void GetSaveSettingsFile(out string sPath)
        {
            SaveEngine.m_ExportComputerMpeg2Engine.GetSaveSettingsFile(out sPath);
        }

        public string GetSaveExtension()
        {
            string strExt = ".mpg";

            // An out argument is always assigned by the call, so the returned extension is the
            // engine's value, not the initial ".mpg".
            SaveEngine.m_ExportComputerMpeg2Engine.GetTalmedorExtension(out strExt);
            return strExt;
        }

        /// <summary>
        /// get the writer clsid for talmedor
        /// </summary>
        public string GetWriterCLSID()
        {
            // This fixed braced GUID string is the same on every call.
            return "{56DC174B-9BFB-479A-A2DB-E56C04588D84}";

        }

        /// <summary>
        /// log the usage profile
        /// </summary>
        /// <param name="nTalmedorCount"></param>
        /// <param name="bstFilePath"></param>
        public void LogUsageProfile(uint nTalmedorCount, string bstFilePath)
        {
            // The count and path are passed straight to the engine.
            SaveEngine.m_ExportComputerMpeg2Engine.LogUsageProfile(nTalmedorCount, bstFilePath);
        }

        /// <summary>
        /// get the current UI culture from talmedor core and set resources' culture in this UC
        /// </summary>
        /// <param name="ci"></param>
        public void SetResourcesCulture(CultureInfo ci)
        {
            // Resources.Culture is static, so every later resource lookup in this assembly uses
            // the new culture. Labels that were already filled keep their old text until they are
            // rebuilt.
            Properties.Resources.Culture = ci;
        }

    }
}
