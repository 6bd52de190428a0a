/*
 * A modal dialog that lets the user pick the AVI frame size, frame rate, audio sample rate and
 * video compressor from lists supplied by the shared export engine in SaveEngine. On load it asks
 * the engine to load its stored advanced settings, then fills each combo by asking for a count,
 * fetching each item string by index and selecting the engine's current index. The user's choices
 * are only indices into those lists; OK writes all four back to the engine, saves them and closes.
 * The public flag tells the opening panel, after ShowDialog returns, whether to re-read the format
 * from the engine.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Toolbox;

namespace ExportComputerAVIAddonDll
{
    /// <summary>
    /// advanced setting window
    /// </summary>
    public partial class AdvanceSettings : Dialog
    {
        /// <summary>
        /// The panel reads this after ShowDialog returns. Selection changes and Default set it to
        /// true; the window-loaded handler clears it after filling the combos.
        /// </summary>
        public bool _blSettingChanged = false;

        public AdvanceSettings()
        {
            InitializeComponent();

            _blSettingChanged = false;
        }


        /// <summary>
        /// window loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Must run before the Fill methods, because they select whatever index the engine
            // holds after this load.
            SaveEngine.m_ExportComputerAVIEngine.LoadAdvancedSetting();

            

            FillAudioSampleCombo();
            FillVideoFrameRateCombo();
            FillVideoFrameSizeCombo();
            FillVideoCompressorCombo();

            // Filling the combos raises SelectionChanged, which is not a change by the user.
            _blSettingChanged = false;
        }


        /// <summary>
        /// avi frame size combobox selection changed
        /// </summary>
        private void ComboFrameSize_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Any selection change marks the settings as changed, and no handler sets the flag
            // back to false, so a later return to the original item still counts as a change.
            if (!_blSettingChanged)
                _blSettingChanged = true;
        }

        /// <summary>
        /// avi frame rate combobox selection changed
        /// </summary>
        private void ComboFrameRate_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same rule as the frame size handler.
            if (!_blSettingChanged)
                _blSettingChanged = true;
        }

        /// <summary>
        /// avi sample rate combobox status changed
        /// </summary>
        private void ComboSampleRate_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same rule as the frame size handler.
            if (!_blSettingChanged)
                _blSettingChanged = true;
        }


        

        private void ButtonDefault_Clicked(object sender, RoutedEventArgs e)
        {
            uint nSelVideoSizeIndex;
            // The engine gives its defaults as list indices, which are applied directly to the
            // combos that the Fill methods built in the engine's own index order.
            SaveEngine.m_ExportComputerAVIEngine.GetDefaultSelectedVideoSize(out nSelVideoSizeIndex);

            uint nSelFrameRateIndex;
            SaveEngine.m_ExportComputerAVIEngine.GetDefaultSelectedVideoFrameRate(out nSelFrameRateIndex);

            uint nSelSampleRateIndex;
            SaveEngine.m_ExportComputerAVIEngine.GetDefaultSelectedAudioSampleRate(out nSelSampleRateIndex);

            ComboFrameSize.SelectedIndex = (int)nSelVideoSizeIndex;
            ComboFrameRate.SelectedIndex = (int)nSelFrameRateIndex;
            ComboSampleRate.SelectedIndex = (int)nSelSampleRateIndex;
            // The compressor default is the first list item, not a value taken from the engine.
            ComboVideoCompressor.SelectedIndex = 0;

            // Set directly because when every default equals the current selection, no
            // SelectionChanged event fires.
            if (!_blSettingChanged)
                _blSettingChanged = true;

        }
        
        private void ButtonOK_Clicked(object sender, RoutedEventArgs e)
        {
            // With nothing selected, SelectedIndex is -1, and the uint casts below turn that into
            // 4294967295.
            int nSelSizeIndex = ComboFrameSize.SelectedIndex;
            int nSelFrameIndex = ComboFrameRate.SelectedIndex;
            int nSelSampleIndex = ComboSampleRate.SelectedIndex;
            int nSelCompressorIndex = ComboVideoCompressor.SelectedIndex;

            SaveEngine.m_ExportComputerAVIEngine.SetSelectedVideoCompressor((uint)nSelCompressorIndex);
            SaveEngine.m_ExportComputerAVIEngine.SetSelectedAudioSampleRate((uint)nSelSampleIndex);
            SaveEngine.m_ExportComputerAVIEngine.SetSelectedVideoSize((uint)nSelSizeIndex);
            SaveEngine.m_ExportComputerAVIEngine.SetSelectedVideoFrameRate((uint)nSelFrameIndex);

            // Called after all four setters, so the saved settings include every choice made in
            // the dialog.
            SaveEngine.m_ExportComputerAVIEngine.SaveAdvancedSetting();

            // Closing ends ShowDialog in the panel, which then reads _blSettingChanged to decide
            // whether to refresh its labels.
            Close();             
        }
        


        /// <summary>
        /// initialize audio comboBox
        /// </summary>
        private void FillAudioSampleCombo()
        {
            uint nSampleCount;
            // The count bounds the loop; a count of 0 leaves the list empty.
            SaveEngine.m_ExportComputerAVIEngine.GetAudioSampleRateCount(out nSampleCount);

            uint index;
            String szItem;
            for (index = 0; index < nSampleCount; ++index)
            {
                SaveEngine.m_ExportComputerAVIEngine.GetAudioSampleRateAt(index, out szItem);
                ComboSampleRate.Items.Add(szItem);
            }

            uint nSelIndex;
            SaveEngine.m_ExportComputerAVIEngine.GetSelectedAudioSampleRate(out nSelIndex);
            // Setting the index raises SelectionChanged, which sets the flag until OnWindowLoaded
            // clears it.
            ComboSampleRate.SelectedIndex = (int)nSelIndex;
        }

        /// <summary>
        /// initialize video frame rate combobox
        /// </summary>
        private void FillVideoFrameRateCombo()
        {
            
            uint nFrameRateCount;
            // The item strings are shown as they are; only their position is sent back to the
            // engine.
            SaveEngine.m_ExportComputerAVIEngine.GetVideoFrameRateCount(out nFrameRateCount);

            uint index;
            String szItem;
            for (index = 0; index < nFrameRateCount; ++index)
            {
                SaveEngine.m_ExportComputerAVIEngine.GetVideoFrameRateAt(index, out szItem);
                ComboFrameRate.Items.Add(szItem);
            }

            uint nSelIndex;
            SaveEngine.m_ExportComputerAVIEngine.GetSelectedVideoFrameRate(out nSelIndex);
            ComboFrameRate.SelectedIndex = (int)nSelIndex;
        }

        /// <summary>
        /// initialize video Compressor combobox
        /// </summary>
        private void FillVideoCompressorCombo()
        {
            

            uint nCompressorCount;
            SaveEngine.m_ExportComputerAVIEngine.GetVideoCompressorCount(out nCompressorCount);

            uint index;
            String szItem;
            for (index = 0; index < nCompressorCount; ++index)
            {
                SaveEngine.m_ExportComputerAVIEngine.GetVideoCompressorAt(index, out szItem);
                ComboVideoCompressor.Items.Add(szItem);
            }

            uint nSelIndex;
            SaveEngine.m_ExportComputerAVIEngine.GetSelectedVideoCompressor(out nSelIndex);
            // Like the other combos, the engine's index is cast straight to int for SelectedIndex.
            ComboVideoCompressor.SelectedIndex = (int)nSelIndex;
        }

         /// <summary>
        /// initialize video frame size combobox
        /// </summary>
        private void FillVideoFrameSizeCombo()
        {
                      
            uint nSizeCount;
            SaveEngine.m_ExportComputerAVIEngine.GetVideoSizeCount(out nSizeCount);

            uint index;
            String szItem;
            for (index = 0; index < nSizeCount; ++index)
            {
                SaveEngine.m_ExportComputerAVIEngine.GetVideoSizeAt(index, out szItem);
                ComboFrameSize.Items.Add(szItem);
            }

            uint nSelIndex;
            SaveEngine.m_ExportComputerAVIEngine.GetSelectedVideoSize(out nSelIndex);
            // Frame size is filled third, after frame rate, in the order OnWindowLoaded calls the
            // Fill methods.
            ComboFrameSize.SelectedIndex = (int)nSelIndex;
        }



         
    }
}
