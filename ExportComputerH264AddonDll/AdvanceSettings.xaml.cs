/*
 * Lets the user pick a video frame size from the list held by the shared engine and records
 * whether the pick changed. OnWindowLoaded loads the engine's advanced settings and fills the
 * combo in index order, so each combo index matches the engine's list. OnDefaultClicked selects
 * the engine's default index. OnOKClicked writes the selection back and saves it. The parent
 * control reads blIsChanged after ShowDialog returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Toolbox;
using ExportComputerH264AddonLib;
using System.Windows.Interop;

namespace ExportComputerH264AddonDll
{
    /// <summary>
    /// Interaction logic for AdvanceSettings.xaml
    /// </summary>
    public partial class AdvanceSettings : Toolbox.Dialog
    {
        /// <summary>
        /// Becomes true on any selection change or Default click after loading. Nothing here resets
        /// it to false except the constructor and OnWindowLoaded.
        /// </summary>
        public bool blIsChanged;
        public AdvanceSettings()
        {
            InitializeComponent();

            blIsChanged = false;
        }

        private void FillComboFrameSizeRate()
        {
            uint uVideoSize;

            SaveEngine.m_ExportComputerH264Engine.GetVideoSizeCount(out uVideoSize);

            // With a count of 0 the combo stays empty, but the engine's selected index is still
            // applied below.
            for (uint uCounter = 0; uCounter < uVideoSize; uCounter++) 
            {
                string sResolution;
                SaveEngine.m_ExportComputerH264Engine.GetVideoSizeAt(uCounter, out sResolution);
                ComboFrameSizeRate.Items.Add(sResolution);
            }
            uint uSelectedIndex;
            SaveEngine.m_ExportComputerH264Engine.GetSelectedVideoSize(out uSelectedIndex);
            // Setting the index from code can also raise SelectionChanged, which sets blIsChanged;
            // OnWindowLoaded clears it after the fill.
            ComboFrameSizeRate.SelectedIndex = (int)uSelectedIndex;
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Settings must be loaded before the fill, because the fill reads the engine's
            // selected index.
            SaveEngine.m_ExportComputerH264Engine.LoadAdvancedSetting();
            FillComboFrameSizeRate();
            blIsChanged = false;
        }

        private void OnDefaultClicked(object sender, RoutedEventArgs e)
        {
            // The flag only goes from false to true once the window is loaded.
            if (blIsChanged == false)
            {
                blIsChanged = true;
            }

            uint uDefaultSelectedIndex;
            SaveEngine.m_ExportComputerH264Engine.GetDefaultSelectedVideoSize(out uDefaultSelectedIndex);
            ComboFrameSizeRate.SelectedIndex = (int)uDefaultSelectedIndex;
        }

        private void OnOKClicked(object sender, RoutedEventArgs e)
        {
            int nSelectedFrameRateSize = ComboFrameSizeRate.SelectedIndex;

            // This is the only place the dialog writes to the engine, so closing any other way
            // leaves the engine's selection as it was.
            SaveEngine.m_ExportComputerH264Engine.SetSelectedVideoSize((uint)nSelectedFrameRateSize);

            SaveEngine.m_ExportComputerH264Engine.SaveAdvancedSetting();
            this.Close();
        }

        private void ComboFrameSizeRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (blIsChanged == false)
            {
                blIsChanged = true;
            }
        }
    }
}
