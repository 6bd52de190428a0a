/*
 * Builds one tab per export panel after giving each panel the UI culture, its optional flags, and
 * the movie's aspect and duration. Optional methods are first looked up by name with reflection,
 * so a panel that lacks one is skipped. Aspect and duration changes go to every panel. The
 * estimate and the save use the selected tab's panel, and sharing goes through the sign-in and
 * upload windows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Toolbox;
using ExportWebTabDll;

namespace AddonHost
{
    /// <summary>
    /// Does the host program's part: loads the eight export panels, hands them the movie's aspect
    /// and duration, shows their estimate, prepares a save, and opens the share dialogs. The panels
    /// share no interface, so they are called by method name.
    /// </summary>
    public partial class HostWindow : Dialog
    {
        /// <summary>
        /// The sign-in window's exit state that means the user signed in; any other state ends
        /// OnShareClicked without opening the upload window.
        /// </summary>
        private const int SIGNIN_WIN_EXIT_SIGNED_IN = 1;

        /// <summary>
        /// One account service for the window's life, handed to each sign-in window that
        /// OnShareClicked creates.
        /// </summary>
        private readonly AddonManagerLib.MVExportWebTab m_AccountService = new AddonManagerLib.MVExportWebTab();

        public HostWindow(string[] mediaFiles)
        {
            InitializeComponent();

            // Array order is tab order, and the first panel is the one selected and estimated when
            // the window opens.
            AddonUserControl[] addons =
            {
                new ExportComputerAVIAddonDll.ComputerAVIAddon(),
                new ExportComputerH264AddonDll.ComputerH264Addon(),
                new ExportMobileMp4AddonDll.Mobilemp4Addon(),
                new ExportComputerMpeg1AddonDll.ComputerMpeg1Addon(),
                new ExportComputerMpeg2AddonDll.ComputerMpeg2Addon(),
                new ExportMobileH264AddonDll.MobileH264Addon(),
                new ExportComputermp4AddonDll.Computermp4Addon(),
                new ExportComputerMovAddonDll.ComputerMovAddon(),
            };
            foreach (AddonUserControl addon in addons)
            {
                dynamic panel = addon;
                // A dynamic call to a method the panel lacks throws a RuntimeBinderException, so
                // only the calls every panel supports go unguarded, and the rest are checked with
                // Has.
                panel.SetResourcesCulture(CultureInfo.CurrentUICulture);
                if (Has(addon, "SetOldApp"))
                {
                    panel.SetOldApp(false);
                }
                if (Has(addon, "SetInComputerTab"))
                {
                    panel.SetInComputerTab(true);
                }
                panel.InitSettings();
                panel.SetTalmedorAspectInfo(GetAspect());
                panel.SetTotalTalmedorDuration(GetDuration());
                // Any panel's change refreshes the estimate, but ShowEstimate reads the selected
                // tab's panel, so a hidden panel's change redraws the shown figure.
                addon.SettingsUpdated += delegate { ShowEstimate(); };

                // The panels look for their owner dialog above a UserControl that holds them.
                string sKind = Has(addon, "IsMobileAddon") ? "Mobile" : "Computer";
                // The header reads, for example, "Computer: ComputerAVIAddon"; IsMobileAddon is
                // only tested for existence, never called.
                TabAddons.Items.Add(new TabItem { Header = sKind + ": " + addon.GetType().Name, Content = new UserControl { Content = addon } });
            }
            // A tab must be selected before ShowEstimate, because CurrentAddon casts SelectedItem
            // and reads its content.
            TabAddons.SelectedIndex = 0;
            ShowEstimate();

            SourcesList sources = new SourcesList();
            foreach (string sFile in mediaFiles)
            {
                string sPath = Path.GetFullPath(sFile);
                sources.Add(new SourceInfo(Path.GetFileName(sPath), sPath, 0, 0, 0, false, true, false));
            }
            ListSources.ItemsSource = sources;

            // Handlers are attached only now, so the selection, the list filling and the initial
            // values set above raise none of them.
            TabAddons.SelectionChanged += OnTabChanged;
            ComboAspect.SelectionChanged += OnAspectChanged;
            TxtDuration.TextChanged += OnDurationChanged;
        }

        private static bool Has(object addon, string sMethod)
        {
            return addon.GetType().GetMethod(sMethod) != null;
        }

        /// <summary>
        /// The panel inside the UserControl that a tab holds.
        /// </summary>
        private static AddonUserControl AddonOf(TabItem tab)
        {
            return (AddonUserControl)((UserControl)tab.Content).Content;
        }

        private AddonUserControl CurrentAddon()
        {
            return AddonOf((TabItem)TabAddons.SelectedItem);
        }

        /// <summary>
        /// 1 for 16:9, 2 for 4:3.
        /// </summary>
        private int GetAspect()
        {
            return int.Parse((string)((ComboBoxItem)ComboAspect.SelectedItem).Tag);
        }

        /// <summary>
        /// The movie's duration in seconds; 0 while the box holds no number.
        /// </summary>
        private float GetDuration()
        {
            float fDuration;
            // On failure TryParse leaves 0. The current culture decides the decimal separator, and
            // NumberStyles.Float also accepts a sign and an exponent, so "1e2" gives 100.
            float.TryParse(TxtDuration.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out fDuration);
            return fDuration;
        }

        private void ShowEstimate()
        {
            AddonUserControl addon = CurrentAddon();
            dynamic panel = addon;
            float fSize = panel.GetEstimateTalmedorSize();
            // One decimal in the current culture: 12.345 becomes "Estimated size: 12.3 MB",
            // followed by ", HD" or ", not HD" for panels that report it.
            string sText = string.Format("Estimated size: {0:0.0} MB", fSize);
            if (Has(addon, "GetIsSaveHdFile"))
            {
                bool bIsSaveHdFile;
                panel.GetIsSaveHdFile(out bIsSaveHdFile);
                sText += bIsSaveHdFile ? ", HD" : ", not HD";
            }
            TxtEstimate.Text = sText;
        }

        private void OnTabChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from selectors inside the panels, such as their
            // combo boxes; only the tab control's own change refreshes here.
            if (e.OriginalSource == TabAddons)
            {
                ShowEstimate();
            }
        }

        private void OnAspectChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every panel, not only the shown one, gets the new aspect, so switching tabs later
            // shows an estimate that already uses it.
            foreach (TabItem tab in TabAddons.Items)
            {
                ((dynamic)AddonOf(tab)).SetTalmedorAspectInfo(GetAspect());
            }
            ShowEstimate();
        }

        private void OnDurationChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on each keystroke; text that is not a number sends 0 to every panel until it
            // parses.
            foreach (TabItem tab in TabAddons.Items)
            {
                ((dynamic)AddonOf(tab)).SetTotalTalmedorDuration(GetDuration());
            }
            ShowEstimate();
        }

        /// <summary>
        /// Prepares a save with the panel shown, as the host does before it starts its writer.
        /// </summary>
        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            AddonUserControl addon = CurrentAddon();
            dynamic panel = addon;
            if (Has(addon, "SetSupportFormat"))
            {
                panel.SetSupportFormat(8u);
            }
            if (Has(addon, "SetHardwareAcceleration"))
            {
                panel.SetHardwareAcceleration(0u);
            }
            // A refused check ends the handler before any path is asked for or any usage is
            // logged.
            if (!panel.CheckBeforeStartSave())
            {
                TxtResult.Text = "The panel's check refused the save.";
                return;
            }
            string sSettingsFile;
            panel.GetSaveSettingsFile(out sSettingsFile);
            // The movie goes to the user's Videos folder as "Movie" plus the extension the panel
            // returns.
            string sMovieFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), "Movie" + panel.GetSaveExtension());
            string sWriter = panel.GetWriterCLSID();
            panel.LogUsageProfile(1u, sMovieFile);
            TxtResult.Text = "Settings file: " + sSettingsFile + "\nMovie file: " + sMovieFile + "\nWriter: " + sWriter;
        }

        private void OnShareClicked(object sender, RoutedEventArgs e)
        {
            SignInWin signIn = new SignInWin();
            signIn.SetExportWebTabEngine(m_AccountService);
            signIn.SetOemId("");
            signIn.SetProductName(Title);
            signIn.Owner = this;
            signIn.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            signIn.ShowDialog();
            if (signIn.GetExitState() == SIGNIN_WIN_EXIT_SIGNED_IN)
            {
                string sAlbumURL = ExportWebTabDll.Properties.Resources.ExportWebTabDllAlbumURLFormat(Uri.EscapeDataString(signIn.RetrieveEmail()));
                UploadSuccessWindow uploaded = new UploadSuccessWindow("<iframe src=\"" + sAlbumURL + "\"></iframe>");
                uploaded.SetAlbumURL(sAlbumURL);
                uploaded.ShowEmbedCode = true;
                uploaded.Owner = this;
                uploaded.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                uploaded.ShowDialog();
            }
        }
    }
}
