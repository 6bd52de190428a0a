/*
 * Lets the user pick an output frame size and frame rate for the shared export engine. On load it
 * fills the size list for the aspect ratio passed in and selects the entries that match the
 * engine's current width and rate. OK maps the selections back to width, height and rate, writes
 * them to the engine, stores the settings and raises the changed flag. NAspectRatio must be set
 * before the window loads, because the list contents and the index mapping both depend on it.
 */
using System.Windows;
using System.Windows.Controls;
using ExportComputerMp4AddonLib;

namespace ExportComputermp4AddonDll
{
    public partial class AdvanceSettings : Toolbox.Dialog   
    {
        /// <summary>
        /// Stays false unless OK is clicked, so a caller that checks it after ShowDialog returns
        /// sees true only when new values were written to the engine.
        /// </summary>
        public bool m_bSettingChanged;
        private int m_nAspectRatio;
        /// <summary>
        /// Ratio 1 builds the three 16:9 sizes and any other value builds the four-entry list.
        /// Window_Loaded, OnDefaultClick and OnOkClicked all read it, so it should not change while
        /// the dialog is open.
        /// </summary>
        public int NAspectRatio
        {
            get { return m_nAspectRatio; }
            set { m_nAspectRatio = value; }
        }
        public AdvanceSettings()
        {
            InitializeComponent();
        }   
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (1 == m_nAspectRatio)
            {
                FrameSizeCombo.Items.Add("320 x 180");
                FrameSizeCombo.Items.Add("480 x 270");
                FrameSizeCombo.Items.Add("640 x 360");  
            }
            else
            {
                FrameSizeCombo.Items.Add("176 x 144");
                FrameSizeCombo.Items.Add("320 x 240");
                FrameSizeCombo.Items.Add("352 x 288");
                FrameSizeCombo.Items.Add("640 x 480");
            }

            uint nCurWidth = 640;
            SaveEngine.m_ExportComputermp4Engine.GetVideoFormatWidth(out nCurWidth);
            // The match uses only the width, and the index depends on which list was built. With
            // ratio 2, width 640 selects index 3, "640 x 480"; with ratio 1 it selects index 2,
            // "640 x 360". Unlisted widths fall back to index 2.
            switch (nCurWidth)
            {
                case 176:
                    FrameSizeCombo.SelectedIndex = 0;
                    break;
                case 320:
                    if (1 == m_nAspectRatio)
                    {
                        FrameSizeCombo.SelectedIndex = 0;
                    }
                    else
                    {
                        FrameSizeCombo.SelectedIndex = 1;
                    }
                    break;
                case 480:
                    FrameSizeCombo.SelectedIndex = 1;
                    break;
                case 352:
                    FrameSizeCombo.SelectedIndex = 2;
                    break;
                case 640:
                    if (1 == m_nAspectRatio)
                    {
                        FrameSizeCombo.SelectedIndex = 2;
                    }
                    else
                    {
                        FrameSizeCombo.SelectedIndex = 3;
                    }
                    break;
                default:
                    FrameSizeCombo.SelectedIndex = 2;
                    break;
            }		

	        //init frame rate combo
            FrameRateCombo.Items.Add("15.00");
	        FrameRateCombo.Items.Add("30.00");

            float fCurFrameRate = 15.0f;
            SaveEngine.m_ExportComputermp4Engine.GetVideoFormatFrameRate(out fCurFrameRate);
            // This is an exact comparison: only a rate equal to 30 selects "30.00", and every
            // other value, such as 29.97, shows "15.00".
            if (fCurFrameRate == 30.0f)
            {
                FrameRateCombo.SelectedIndex = 1;
            }
            else
            {
                FrameRateCombo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Only moves the selections to the largest size and 30 fps; nothing reaches the engine
        /// until OK is clicked.
        /// </summary>
        private void OnDefaultClick(object sender, RoutedEventArgs e)
        {
            if (1 == m_nAspectRatio)
            {
                FrameSizeCombo.SelectedIndex = 2;
            }
            else
            {
                FrameSizeCombo.SelectedIndex = 3;
            }
            FrameRateCombo.SelectedIndex = 1;
        }
        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            uint nWidth = 640;
            uint nHeight = 480;
            float fFrameRate = 15.0f;

            int nSelIndex = FrameSizeCombo.SelectedIndex;
            // Must mirror the list order built in Window_Loaded. With no selection (index -1), the
            // default branch gives 640 x 480.
            switch (nSelIndex)
            {
                case 0:
                    if (1 == m_nAspectRatio)
                    {
                        nWidth = 320;
                        nHeight = 180;
                    }
                    else
                    {
                        nWidth = 176;
                        nHeight = 144;
                    }
                    break;
                case 1:
                    if (1 == m_nAspectRatio)
                    {
                        nWidth = 480;
                        nHeight = 270;
                    }
                    else
                    {
                        nWidth = 320;
                        nHeight = 240;
                    }
                    break;
                case 2:					
                    if (1 == m_nAspectRatio)
                    {
                        nWidth = 640;
                        nHeight = 360;
                    }
                    else
                    {
                        nWidth = 352;
                        nHeight = 288;
                    }                    
                    break;
                case 3:
                    nWidth = 640;
                    nHeight = 480;
                    break;
                default:
                    nWidth = 640;
                    nHeight = 480;
                    break;
            }

            // Any selection other than index 1, including none, leaves the rate at 15 fps.
            if (1 == FrameRateCombo.SelectedIndex)
            {
                fFrameRate = 30.0f;

            }

            //set the video size
            SaveEngine.m_ExportComputermp4Engine.SetVideoFormatWidth(nWidth);
            SaveEngine.m_ExportComputermp4Engine.SetVideoFormatHeight(nHeight);
            SaveEngine.m_ExportComputermp4Engine.SetVideoFormatFrameRate(fFrameRate);

            //tell engine to store those changes
            SaveEngine.m_ExportComputermp4Engine.StoreSaveSettings(false);
            //inform caller of change
            m_bSettingChanged = true;
            // Closing ends the modal ShowDialog call, so the caller can then read
            // m_bSettingChanged.
            Close();
        }
    }
}
