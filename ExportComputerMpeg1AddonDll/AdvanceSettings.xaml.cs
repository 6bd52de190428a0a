/*
 * Dialog for picking the export frame size from the list held by the engine shared through
 * SaveEngine. On load it asks the engine to load its advanced settings for the current tab. It
 * then fills the combo box with the engine's sizes and selects the engine's current choice.
 * Default only moves the selection to the engine's default index. OK writes the combo index back
 * to the engine, saves it and closes. The combo index and the engine's size index are used as the
 * same number, so items must be added in engine order.
 */
namespace ExportComputerMpeg1AddonDll
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using Toolbox;

    /// <summary>
    /// Interaction logic for AdvanceSettings.xaml
    /// </summary>
    public partial class AdvanceSettings : Toolbox.Dialog
    {
        /// <summary>
        /// Set by the caller before ShowDialog; it is read only when the window loads.
        /// </summary>
        private bool _bInComputerTab;

        public bool BInComputerTab
        {
            get { return _bInComputerTab; }
            set { _bInComputerTab = value; }
        }


        public AdvanceSettings()
        {
            this.InitializeComponent();
        }

        private void populateFrameSizeCombo()
        {
            UInt32 nTotalCount;
            SaveEngine.m_ExportComputerMpeg1Engine.GetVideoSizeCount(out nTotalCount);
            // Adds sizes at positions 0 to nTotalCount-1, so each combo position matches the
            // engine index; a count of 0 leaves the combo empty.
            for (UInt32 i = 0; i < nTotalCount; ++i)
            {
                string val;

                SaveEngine.m_ExportComputerMpeg1Engine.GetVideoSizeAt(i, out val);
                ComboFrameSize.Items.Add(val);
            }

            UInt32 nSelectedVideoSize;
            SaveEngine.m_ExportComputerMpeg1Engine.GetSelectedVideoSize(out nSelectedVideoSize);

            ComboFrameSize.SelectedIndex = (int)nSelectedVideoSize;
        }

        /// <summary>
        /// The handler for Default button clicked in Advance settings window
        /// </summary>
        private void OnDefaultClicked(object sender, RoutedEventArgs e)
        {

            UInt32 nSelectedVideoSize;
            // Changes only the combo; nothing reaches the engine until OK is clicked.
            SaveEngine.m_ExportComputerMpeg1Engine.GetDefaultSelectedVideoSize(out nSelectedVideoSize);

            ComboFrameSize.SelectedIndex = (int)nSelectedVideoSize;
        }

        /// <summary>
        /// Default handler for Loaded event
        /// </summary>
        private void OnWindowLoaded(object sender, EventArgs e)
        {
            // Runs before populateFrameSizeCombo so that the selected size read there comes from
            // the loaded setting.
            SaveEngine.m_ExportComputerMpeg1Engine.LoadAdvancedSetting(_bInComputerTab);
            populateFrameSizeCombo();
        }

        /// <summary>
        /// The handler for OK button clicked in Advance settings window
        /// </summary>
        private void OnOKClicked(object sender, RoutedEventArgs e)
        {
            // Set settings
            UInt32 nSelectedVideoSize;
            nSelectedVideoSize = (UInt32)ComboFrameSize.SelectedIndex;
            SaveEngine.m_ExportComputerMpeg1Engine.SetSelectedVideoSize(nSelectedVideoSize);

            // Store the advanced setting.
            SaveEngine.m_ExportComputerMpeg1Engine.SaveAdvancedSetting();
            Close();
        }
    }
}
