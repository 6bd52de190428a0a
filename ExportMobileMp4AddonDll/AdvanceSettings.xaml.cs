/*
 * Shows a WPF dialog for picking the frame size and frame rate used by the shared MP4 export
 * engine. On load, it fills the size list based on m_nAspectRatio and preselects the items that
 * match the engine's current width, height and rate. The caller must set m_nAspectRatio before the
 * window loads. OK turns the selected indexes back into pixels and a rate, writes them to the
 * engine, stores the settings and sets m_bSettingChanged before closing. Closing any other way
 * leaves the flag false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ExportMobileMp4AddonLib;


namespace ExportMobileMp4AddonDll
{
    /// <summary>
    /// Interaction logic for AdvanceSettings.xaml
    /// </summary>
    public partial class AdvanceSettings : Toolbox.Dialog
    {
        /// <summary>
        /// Becomes true only in OnOkClicked, after the engine has been updated. The opener checks
        /// it after ShowDialog to decide whether to refresh its display.
        /// </summary>
        public bool m_bSettingChanged = false;
        /// <summary>
        /// A value of 1 selects the three widescreen sizes, and any other value uses the four-entry
        /// list. Window_Loaded reads it once, so changing it after load does not rebuild the list.
        /// </summary>
        public int m_nAspectRatio = 0;

        public AdvanceSettings()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (1 == m_nAspectRatio)
            {
                FrameSizeCombo.Items.Add("320 x 180");
                FrameSizeCombo.Items.Add("432 x 240");
                FrameSizeCombo.Items.Add("640 x 360");
            }
            else
            {
                FrameSizeCombo.Items.Add("176 x 144");
                FrameSizeCombo.Items.Add("320 x 240");
                FrameSizeCombo.Items.Add("352 x 288");
                FrameSizeCombo.Items.Add("640 x 480");
            }
            //First read current seetings...
            uint uiWidth = 640, uiHeight = 480;

            SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatHeight(out uiHeight);
            SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatWidth(out uiWidth);

            Single fFrameRate = 15;

            // The width picks the index, and the height breaks ties for 320 and 640. For example,
            // 640 x 360 gives index 2 and 640 x 480 gives index 3. A width that is in neither list
            // falls to index 1.
            switch (uiWidth)
            {
                case 176:
                    FrameSizeCombo.SelectedIndex = 0;
                    break;
                case 320:
                    if (240 == uiHeight)
                        FrameSizeCombo.SelectedIndex = 1;
                    else
                        FrameSizeCombo.SelectedIndex = 0;
                    break;
                case 432:
                    FrameSizeCombo.SelectedIndex = 1;
                    break;
                case 352:
                    FrameSizeCombo.SelectedIndex = 2;
                    break;
                case 640:
                    if (360 == uiHeight)
                        FrameSizeCombo.SelectedIndex = 2;
                    else
                        FrameSizeCombo.SelectedIndex = 3;
                    break;
                default:
                    FrameSizeCombo.SelectedIndex = 1;
                    break;
            }
            //Initial the Frame Rate
            FrameRateCombo.Items.Add("15.00");
            FrameRateCombo.Items.Add("30.00");

            fFrameRate = 15;
            SaveEngine.m_ExportMobileMp4Engine.GetVideoFormatFrameRate(out fFrameRate);
            // This is an exact float comparison, so any rate other than 30, such as 25, shows as
            // 15.00.
            if (30 == fFrameRate)
                FrameRateCombo.SelectedIndex = 1;
            else
                FrameRateCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Changes only the selections in the dialog, and nothing reaches the engine until OK.
        /// Index 2 is 640 x 360 in the widescreen list, index 3 is 640 x 480 in the other list, and
        /// rate index 1 is 30.
        /// </summary>
        private void OnDefaultClick(object sender, RoutedEventArgs e)
        {
            //First set the default
            if (1 == m_nAspectRatio)
            {
                FrameSizeCombo.SelectedIndex = 2;
            }
            else
            {
                FrameSizeCombo.SelectedIndex = 3;//for 640x480
            }
            FrameRateCombo.SelectedIndex = 1;
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            //Write settings back
            uint uiWidth = 320, uiHeight = 240;
            Single fFrameRate = 15;
            // The indexes follow the order of the lists built in Window_Loaded. Index 3, or -1
            // when nothing is selected, lands in the final branch.
            if (0 == FrameSizeCombo.SelectedIndex)
            {
                if (1 == m_nAspectRatio)
                {
                    uiWidth = 320;
                    uiHeight = 180;
                }
                else
                {
                    uiWidth = 176;
                    uiHeight = 144;
                }
            }
            else if (1 == FrameSizeCombo.SelectedIndex)
            {
                if (1 == m_nAspectRatio)
                {
                    uiWidth = 432;
                    uiHeight = 240;
                }
                else
                {
                    uiWidth = 320;
                    uiHeight = 240;
                }
            }
            else if (2 == FrameSizeCombo.SelectedIndex)
            {
                if (1 == m_nAspectRatio)
                {
                    uiWidth = 640;
                    uiHeight = 360;
                }
                else
                {
                    uiWidth = 352;
                    uiHeight = 288;
                }
            }
            else
            {
                if (1 == m_nAspectRatio)
                {
                    uiWidth = 640;
                    uiHeight = 360;
                }
                else
                {
                    uiWidth = 640;
                    uiHeight = 480;
                }
            }
            // Any rate index other than 1 keeps 15.
            if (1 == FrameRateCombo.SelectedIndex)
                fFrameRate = 30;

            //Set video format in MP4 Library...
            SaveEngine.m_ExportMobileMp4Engine.SetVideoFormatWidth(uiWidth);
            SaveEngine.m_ExportMobileMp4Engine.SetVideoFormatHeight(uiHeight);
            SaveEngine.m_ExportMobileMp4Engine.SetVideoFormatFrameRate(fFrameRate);
            // Runs after all three setters, so the stored settings include the new format.
            SaveEngine.m_ExportMobileMp4Engine.StoreSaveSettings(false);
            // Set only after the engine writes, so a true flag means the engine already holds the
            // new values.
            m_bSettingChanged = true;

            Close();
        }
    }
}
