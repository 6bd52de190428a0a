using System.Windows;
using System.Windows.Controls;

namespace ExportComputerMpeg2AddonDll
{
    /// <summary>
    /// Interaction logic for AdvanceSettings.xaml
    /// </summary>
    public partial class AdvanceSettings : Toolbox.Dialog
    {
        public bool blIsChanged;
        /// <summary>
        /// Advance settings window
        /// </summary>
        public AdvanceSettings()
        {
            InitializeComponent();
            // The flag is set by a selection change or by Default, and is read by the owner once
            // ShowDialog returns.
            blIsChanged = false;
        }



        /// <summary>
        /// fill the combo box with temp settings
        /// </summary>
        private void FillComboFrameSizeRate()
        {
            uint nVSNum;
            SaveEngine.m_ExportComputerMpeg2Engine.GetVideoSizeCount(out nVSNum);

            for (uint i = 0; i < nVSNum; i++)
            {
                string sVideoSize;
                SaveEngine.m_ExportComputerMpeg2Engine.GetVideoSizeAt(i, out sVideoSize);
                ComboFrameSizeRate.Items.Add(sVideoSize);
            }

            uint nSelVSIndex;
            SaveEngine.m_ExportComputerMpeg2Engine.GetSelectedVideoSize(out nSelVSIndex);
            // The combo items are added in engine index order, so the combo index and the engine
            // index are the same.
            ComboFrameSizeRate.SelectedIndex = (int)nSelVSIndex;
        }

        /// <summary>
        /// load the advanced settings and fill the combo box
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The advanced setting is loaded before the fill, so the selected index reflects the
            // stored choice.
            SaveEngine.m_ExportComputerMpeg2Engine.LoadAdvancedSetting();

            FillComboFrameSizeRate();
            // The fill's own selection is not a change by the user.
            blIsChanged = false;
        }


        /*
         * Set the advance settings to default values
         */
        private void OnDefaultClicked(object sender, RoutedEventArgs e)
        {
            if(!blIsChanged)
            {
                blIsChanged = true;
            }
            uint nIndex;
            SaveEngine.m_ExportComputerMpeg2Engine.GetDefaultSelectedVideoSize(out nIndex);
            // This only moves the combo; the engine gets the value only when OK is pressed.
            ComboFrameSizeRate.SelectedIndex = (int)nIndex;
        }

        /*
         * OK Button clicked. Original settings can be forgotten.
         * Desired to keep current settings as default settings. 
         */
        private void OnOKClicked(object sender, RoutedEventArgs e)
        {
            int nIndex = ComboFrameSizeRate.SelectedIndex;
            // Only OK writes the selection to the engine and saves it; closing the window any
            // other way leaves the engine unchanged.
            SaveEngine.m_ExportComputerMpeg2Engine.SetSelectedVideoSize((uint)nIndex);            
            SaveEngine.m_ExportComputerMpeg2Engine.SaveAdvancedSetting();

            this.Close();
        }



        //////////////////////////////////////////////////////////////////

        private void ComboFrameSizeRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(!blIsChanged)
            {
                blIsChanged = true;
            }
        }
        
    }
}
