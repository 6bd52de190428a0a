/*
 * Shows a modal dialog where the user picks a video compressor, frame size, frame rate, audio
 * compressor and sample rate for the export engine that is shared through the static SaveEngine
 * field. When the window loads, it asks the engine to load the advanced setting for the current
 * tab. It then fills each combo box from that engine's count, item and selected-index calls. The
 * Default button only moves the combo selections, and OK writes all five indices back, saves and
 * closes. BInComputerTab must be set before the window loads, because the load step reads it.
 */
#region Using Directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Toolbox;

#endregion

namespace ExportComputerMovAddonDll
{
    /// <summary>
    /// Interaction logic for AdvanceSettings.xaml
    /// </summary>
    public partial class AdvanceSettings : Dialog
    {
        /// <summary>
        /// Public so the panel can read it after ShowDialog returns. OnWindowLoaded clears it after
        /// the fill; once set to true after that, it is never cleared.
        /// </summary>
        public bool blIsChanged;
        /// <summary>
        /// Passed to LoadAdvancedSetting when the window loads, so changing it after that has no
        /// effect on which setting was loaded.
        /// </summary>
        bool _bInComputerTab;

        #region Constructor
        public AdvanceSettings()
        {
            // The combo boxes exist after this call, and their SelectionChanged handlers can fire
            // while the load step fills them.
            this.InitializeComponent();
            blIsChanged = false;
        }

        public bool BInComputerTab
        {
            get
            {
                return _bInComputerTab;
            }
            set
            {
                _bInComputerTab = value;
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Runs before the five fills, which then read their lists and selected indices from
            // the same engine.
            SaveEngine.m_ExportComputerMovEngine.LoadAdvancedSetting(_bInComputerTab);
            FillComboVideoCompression();
            FillComboFrameSize();
            FillComboFrameRate();
            FillComboAudioCompression();
            FillComboSampleRate();
            // The fill's own selections are not changes by the user.
            blIsChanged = false;
        }


        /// <summary>
        /// Fills video encoder combo box 
        /// </summary>
        private void FillComboVideoCompression()
        {
            // Each combo holds the engine's items in engine order, so combo index i is engine
            // index i. For example, a count of 3 adds entries 0, 1 and 2, and a selected index of
            // 2 shows the third entry.
            UInt32 iMaxVideoCompressor;
            SaveEngine.m_ExportComputerMovEngine.GetVideoCompressorCount(out iMaxVideoCompressor);

            string sVideoCompressor;
            for (UInt32 iCnt = 0; iCnt < iMaxVideoCompressor; iCnt++)
            {
                SaveEngine.m_ExportComputerMovEngine.GetVideoCompressorAt(iCnt, out sVideoCompressor);
                ComboVideoCompression.Items.Add(sVideoCompressor);
            }
            UInt32 currentSelectedCompressor;
            SaveEngine.m_ExportComputerMovEngine.GetSelectedVideoCompressor(out currentSelectedCompressor);
            // Setting SelectedIndex raises SelectionChanged, which sets blIsChanged;
            // OnWindowLoaded clears it again after all fills.
            ComboVideoCompression.SelectedIndex = (int)currentSelectedCompressor;
        }

        /// <summary>
        /// Fills Frame Size(Resolution) combo box 
        /// </summary>        
        private void FillComboFrameSize()
        {
            UInt32 iVideoSizeCount;
            SaveEngine.m_ExportComputerMovEngine.GetVideoSizeCount(out iVideoSizeCount);

            string sVideoSize;
            for (UInt32 iCnt = 0; iCnt < iVideoSizeCount; iCnt++)
            {
                SaveEngine.m_ExportComputerMovEngine.GetVideoSizeAt(iCnt, out sVideoSize);
                ComboFrameSize.Items.Add(sVideoSize);
            }
            UInt32 currentSelectedSize;
            SaveEngine.m_ExportComputerMovEngine.GetSelectedVideoSize(out currentSelectedSize);
            // Same count, item and select pattern as the video compressor fill, applied to frame
            // sizes.
            ComboFrameSize.SelectedIndex = (int)currentSelectedSize;
        }

        /// <summary>
        /// Fills the frame rate combo box
        /// </summary>
        private void FillComboFrameRate()
        {
            UInt32 iVideoFrameRateCount;
            SaveEngine.m_ExportComputerMovEngine.GetVideoFrameRateCount(out iVideoFrameRateCount);

            string sVideoFrameRate;
            for (UInt32 iCnt = 0; iCnt < iVideoFrameRateCount; iCnt++)
            {
                SaveEngine.m_ExportComputerMovEngine.GetVideoFrameRateAt(iCnt, out sVideoFrameRate);
                ComboFrameRate.Items.Add(sVideoFrameRate);
            }
            UInt32 currentSelectedFrameRate;
            SaveEngine.m_ExportComputerMovEngine.GetSelectedVideoFrameRate(out currentSelectedFrameRate);
            ComboFrameRate.SelectedIndex = (int)currentSelectedFrameRate;
        }

        /// <summary>
        /// Fills the audio compressors combo box
        /// </summary>
        private void FillComboAudioCompression()
        {
            UInt32 iMaxAudioCompressor;
            SaveEngine.m_ExportComputerMovEngine.GetAudioCompressorCount(out iMaxAudioCompressor);

            string sAudioCompressor;
            for (UInt32 iCnt = 0; iCnt < iMaxAudioCompressor; iCnt++)
            {
                SaveEngine.m_ExportComputerMovEngine.GetAudioCompressorAt(iCnt, out sAudioCompressor);
                ComboAudioCompression.Items.Add(sAudioCompressor);
            }
            UInt32 currentSelectedCompressor;
            SaveEngine.m_ExportComputerMovEngine.GetSelectedAudioCompressor(out currentSelectedCompressor);
            // The audio lists use the same index mapping as the video lists, so OK can send the
            // combo index straight back to the engine.
            ComboAudioCompression.SelectedIndex = (int)currentSelectedCompressor;
        }

        /// <summary>
        /// Fills Sample Rate com, box
        /// </summary>
        private void FillComboSampleRate()
        {
            UInt32 iAudioSampleRateCount;
            SaveEngine.m_ExportComputerMovEngine.GetAudioFormatSampleRateCount(out iAudioSampleRateCount);
            string sAudioSampleRate;

            for (UInt32 iCnt = 0; iCnt < iAudioSampleRateCount; iCnt++)
            {
                SaveEngine.m_ExportComputerMovEngine.GetAudioFormatSampleRateAt(iCnt, out sAudioSampleRate);
                ComboSampleRate.Items.Add(sAudioSampleRate);
            }
            UInt32 currentSelectedSampleRate;
            SaveEngine.m_ExportComputerMovEngine.GetSelectedAudioFormatSampleRate(out currentSelectedSampleRate);
            ComboSampleRate.SelectedIndex = (int)currentSelectedSampleRate;
        }
        #endregion

        #region Button Events
        /// <summary>
        /// OnDefautlClicked - Default all video and audio related settings to theis default value
        /// </summary>
        private void OnDefaultClicked(object sender, RoutedEventArgs e)
        {            
            if (!blIsChanged)
            {
                // Pressing Default counts as a change even when the defaults equal the current
                // selections.
                blIsChanged = true;
            }

            // default all selected index to what are the suggested or default in code
            UInt32 iDefVideoCompressor, iDefFrameSize, iDefFrameRate, iDefAudioCompressor, iDefSampleRate;
            // The engine supplies default indices in the same numbering the combos use. Only the
            // combo selections move here, and the engine keeps its current selections until OK
            // writes them.
            SaveEngine.m_ExportComputerMovEngine.GetDefaultSelectedVideoCompressor(out iDefVideoCompressor);
            SaveEngine.m_ExportComputerMovEngine.GetDefaultSelectedVideoSize(out iDefFrameSize);
            SaveEngine.m_ExportComputerMovEngine.GetDefaultSelectedVideoFrameRate(out iDefFrameRate);
            SaveEngine.m_ExportComputerMovEngine.GetDefaultSelectedAudioCompressor(out iDefAudioCompressor);
            SaveEngine.m_ExportComputerMovEngine.GetDefaultSelectedAudioFormatSampleRate(out iDefSampleRate);

            // Each assignment raises SelectionChanged as well, but the flag is already set above.
            ComboVideoCompression.SelectedIndex = (int)iDefVideoCompressor;
            ComboFrameSize.SelectedIndex = (int)iDefFrameSize;
            ComboFrameRate.SelectedIndex = (int)iDefFrameRate;
            ComboAudioCompression.SelectedIndex = (int)iDefAudioCompressor;
            ComboSampleRate.SelectedIndex = (int)iDefSampleRate;            
        }

        /// <summary>
        /// OnOKClicked
        /// </summary>
        private void OnOKClicked(object sender, RoutedEventArgs e)
        {
            if (!blIsChanged)
            {
                // OK always marks a change, so the panel refreshes its settings display after any
                // OK, even with no edits.
                blIsChanged = true;
            }
            
            // A combo with no selection has SelectedIndex -1, which this cast turns into
            // 4294967295.
            UInt32 iSelectedVideoCompressor = (UInt32)ComboVideoCompression.SelectedIndex;
            UInt32 iSelectedFrameSize = (UInt32)ComboFrameSize.SelectedIndex;
            UInt32 iSelectedFrameRate = (UInt32)ComboFrameRate.SelectedIndex;
            UInt32 iSelectedAudioCompressor = (UInt32)ComboAudioCompression.SelectedIndex;
            UInt32 iSelectedSampleRate = (UInt32)ComboSampleRate.SelectedIndex;

            // All five selections are set on the engine before SaveAdvancedSetting, so the save
            // stores the values chosen here.
            SaveEngine.m_ExportComputerMovEngine.SetSelectedVideoCompressor(iSelectedVideoCompressor);
            SaveEngine.m_ExportComputerMovEngine.SetSelectedVideoSize(iSelectedFrameSize);
            SaveEngine.m_ExportComputerMovEngine.SetSelectedVideoFrameRate(iSelectedFrameRate);
            SaveEngine.m_ExportComputerMovEngine.SetSelectedAudioCompressor(iSelectedAudioCompressor);
            SaveEngine.m_ExportComputerMovEngine.SetSelectedAudioFormatSampleRate(iSelectedSampleRate);

            SaveEngine.m_ExportComputerMovEngine.SaveAdvancedSetting();
            // Closing by any other means skips the writes above, so the engine selections stay as
            // they were. blIsChanged can still be true from combo changes in that case.
            this.Close();
        }
        #endregion

        #region Combo Selection Change Event
        /// <summary>
        /// Fires for user picks and also for selections made in code by Default. Changes made
        /// during the load fills are cleared afterwards by OnWindowLoaded.
        /// </summary>
        private void OnComboFrameSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!blIsChanged)
            {
                blIsChanged = true;
            }
        }

        private void OnComboVideoCompression_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!blIsChanged)
            {
                blIsChanged = true;
            }
        }

        private void OnComboFrameRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!blIsChanged)
            {
                blIsChanged = true;
            }
        }

        private void OnComboAudioCompression_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!blIsChanged)
            {
                blIsChanged = true;
            }
        }

        /// <summary>
        /// Like the other four handlers, this one only raises the flag and never lowers it, so one
        /// change anywhere marks the whole dialog as changed.
        /// </summary>
        private void OnComboSampleRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!blIsChanged)
            {
                blIsChanged = true;
            }
        }
        #endregion

    }
}
