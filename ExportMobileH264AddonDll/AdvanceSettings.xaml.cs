/*
 * Lets the user pick a frame size and frame rate for the export and writes the choice into the
 * shared engine. The caller sets m_nAspectRatio before showing the dialog. Window_Loaded then
 * fills the combo boxes for that aspect and preselects the entries that match the engine's current
 * width and frame rate. OnOkClicked maps the selected indexes back to pixel sizes for the same
 * aspect, stores them and sets m_bSettingChanged, which the caller reads once ShowDialog returns.
 * OnDefaultClick only moves the selections and writes nothing until OK is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ExportMobileH264AddonLib;

namespace ExportMobileH264AddonDll
{
    public partial class AdvanceSettings : Toolbox.Dialog
    {
        /// <summary>
        /// Set to true only by OnOkClicked; it stays false when the dialog is closed any other way,
        /// which tells the caller whether to refresh.
        /// </summary>
        public bool m_bSettingChanged;
        /// <summary>
        /// 1 selects the 16:9 size list and values, and any other value uses the 4:3 ones; it must
        /// be set before the window loads.
        /// </summary>
        public int m_nAspectRatio;

        public AdvanceSettings()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // 16:9
            if (1 == m_nAspectRatio)
            {
                // Index order matters because OnOkClicked maps each index back to these exact
                // sizes, so the lists and that mapping must stay in step.
                FrameSizeCombo.Items.Add("480 x 270");
                FrameSizeCombo.Items.Add("640 x 360");
                FrameSizeCombo.Items.Add("960 x 540");
                FrameSizeCombo.Items.Add("1280 x 720");
            }
            else
            {
                // The 4:3 list has only three entries, so index 3 never exists for this aspect.
                FrameSizeCombo.Items.Add("320 x 240");
                FrameSizeCombo.Items.Add("640 x 480");
                FrameSizeCombo.Items.Add("960 x 720");
            }

            // Display current settings
            uint uWidth = 960;
            uint uHeight = 720;
            SaveEngine.m_ExportMobileH264Engine.GetVideoFormatHeight(out uHeight);
            SaveEngine.m_ExportMobileH264Engine.GetVideoFormatWidth(out uWidth);
            // The selection is chosen by width alone, and 960 maps to index 2 in both lists; an
            // unknown width such as 800 falls back to index 1.
            switch (uWidth)
            {
                case 320:
                case 480:
                    FrameSizeCombo.SelectedIndex = 0;
                    break;
                case 640:
                    FrameSizeCombo.SelectedIndex = 1;
                    break;
                case 960:
                    FrameSizeCombo.SelectedIndex = 2;
                    break;
                case 1280:
                    FrameSizeCombo.SelectedIndex = 3;
                    break;
                default:
                    FrameSizeCombo.SelectedIndex = 1;
                    break;
            }

            FrameRateCombo.Items.Add("15.00");
            FrameRateCombo.Items.Add("30.00");

            float fFrameRate = 15;
            SaveEngine.m_ExportMobileH264Engine.GetVideoFormatFrameRate(out fFrameRate);

            // Exact comparison: only a rate of exactly 30 selects 30.00, and anything else, such
            // as 25, shows 15.00.
            if (fFrameRate == 30)
            {
                FrameRateCombo.SelectedIndex = 1;
            }
            else
            {
                FrameRateCombo.SelectedIndex = 0;
            }
        }

        private void OnDefaultClick(object sender, RoutedEventArgs e)
        {
            // Both aspects use index 1, the medium size: 640 x 360 for 16:9 or 640 x 480 for 4:3.
            if (1 == m_nAspectRatio)
            {
                // 16:9 Medium
                FrameSizeCombo.SelectedIndex = 1;
            }
            else
            {
                // 4:3 Medium
                FrameSizeCombo.SelectedIndex = 1;
            }
            FrameRateCombo.SelectedIndex = 1; // 30.00
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            // Setting up our parameters
            uint uWidth = 640;
            uint uHeight = 480;
            float fFrameRate = 15;
            // Example: 16:9 with index 2 gives 960 x 540, while 4:3 with index 2 gives 960 x 720.
            if (FrameSizeCombo.SelectedIndex == 0)
            {
                // Small
                if (1 == m_nAspectRatio)
                {
                    uWidth = 480;
                    uHeight = 270;
                }
                else
                {
                    uWidth = 320;
                    uHeight = 240;
                }
            }
            else if (FrameSizeCombo.SelectedIndex == 1)
            {
                // Medium
                if (1 == m_nAspectRatio)
                {
                    uWidth = 640;
                    uHeight = 360;
                }
                else
                {
                    uWidth = 640;
                    uHeight = 480;
                }
            }
            else if (FrameSizeCombo.SelectedIndex == 2)
            {
                // Large
                if (1 == m_nAspectRatio)
                {
                    uWidth = 960;
                    uHeight = 540;
                }
                else
                {
                    uWidth = 960;
                    uHeight = 720;
                }
            }
            else
            {
                if (1 == m_nAspectRatio)
                {
                    uWidth = 1280;
                    uHeight = 720;
                }
                else
                {
                    uWidth = 960;
                    uHeight = 720;
                }
            }

            // Only index 1 gives 30; any other selection keeps the 15 set above.
            if (FrameRateCombo.SelectedIndex == 1)
            {
                // 30 fps
                fFrameRate = 30;
            }

            // Save its settings to a file
            SaveEngine.m_ExportMobileH264Engine.SetVideoFormatWidth(uWidth);
            SaveEngine.m_ExportMobileH264Engine.SetVideoFormatHeight(uHeight);
            SaveEngine.m_ExportMobileH264Engine.SetVideoFormatFrameRate(fFrameRate);
            // The three setters run first so the engine holds the new values when it is asked to
            // store them; false is passed here, whereas the main control passes its own flag.
            SaveEngine.m_ExportMobileH264Engine.StoreSaveSettings(false);
            m_bSettingChanged = true;
            this.Close();
        }
    }
}
