/*
 * Modal sign-in dialog that passes the typed e-mail and password to an export engine and reports
 * the outcome through an exit state. The caller sets the engine, OEM id and product name before
 * showing the window. After it closes, the caller reads GetExitState, RetrieveEmail, RetrievePass
 * and UMemberType. Sign-in starts from the button or from Enter in either box. LogIn shows a
 * semi-transparent wait window over the disabled form, calls the engine, and closes the wait
 * window before showing an error or closing itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Windows.Media.Animation;
using Toolbox;
using ExportWebTabDll;

namespace ExportWebTabDll
{
    public partial class SignInWin : Dialog
    {
        /// <summary>
        /// Engine that performs the login and reports errors; SetExportWebTabEngine must be called
        /// before the user can sign in, because LogIn uses it directly.
        /// </summary>
        private AddonManagerLib.MVExportWebTab m_ExportWebTab = null;
        private string STRFORGOTPASSURL = global::ExportWebTabDll.Properties.Resources.ImportBridanexDllSTRFORGOTPASSURL;
        private string STRWHATBRIDANEXURL = global::ExportWebTabDll.Properties.Resources.ImportBridanexDllSTRWHATBRIDANEXURL;
        /// <summary>
        /// 0 means not signed in (closed, failed or sent to sign-up); LogIn sets it to 1 only after
        /// a successful login.
        /// </summary>
        private int m_ExitState;
        private string m_sEmail;
        private string m_sPass;
        private string m_sProductName = "talmedor Reveal";
        private Window waitDialog;
        private string _oemid;
        /// <summary>
        /// Written by the engine's login call as an out argument on each attempt, so it holds the
        /// result of the last attempt.
        /// </summary>
        private uint _uMemberType;

        public uint UMemberType
        {
            get { return _uMemberType; }
            set { _uMemberType = value; }
        }

        public SignInWin()
        {
            InitializeComponent();
            ResourcesReplacement();
            m_ExitState = 0;
            m_sEmail = "";
            m_sPass = "";
            TxtBlkError.Text = "";
        }

        private void ResourcesReplacement()
        {
            // The application-wide dialog border thickness replaces the window's own resource only
            // when both keys exist, so a host without that resource keeps the XAML value.
            if (null != this.Resources["MainPanelBorderThickness"] && null != Application.Current.Resources["DialogMainPanelBorderThickness"])
            {
                this.Resources["MainPanelBorderThickness"] = (Thickness)Application.Current.Resources["DialogMainPanelBorderThickness"];
            }
        }

        public void SetProductName(string sName)
        {
            m_sProductName = sName;
        }

        public void SetExportWebTabEngine(AddonManagerLib.MVExportWebTab mvExportEngine)
        {
            m_ExportWebTab = mvExportEngine;
        }

        public void SetOemId(string oemid)
        {
            _oemid = oemid;
        }

        public int GetExitState()
        {
            return m_ExitState;
        }

        public string RetrieveEmail()
        {
            return m_sEmail;
        }

        public string RetrievePass()
        {
            return m_sPass;
        }

        public Window RetrieveWaitDialog()
        {
            return waitDialog;
        }

        /// <summary>
        /// The fields are copied first, so RetrieveEmail and RetrievePass return the last submitted
        /// values even when login fails. An empty e-mail only shows a prompt, but an empty password
        /// is still sent.
        /// </summary>
        private void LogIn()
        {
            m_sEmail = TxtBoxEmail.Text;
            m_sPass = PassBoxPassword.Password;
            if (m_sEmail != "")
            {
                bool bLoggedIn = false;
                // The wait window must exist before the engine call, because both outcome branches
                // end in CloseWaitDialog, which closes it.
                PopupWaitDialog(global::ExportWebTabDll.Properties.Resources.ExportBridanexLogging);
                m_ExportWebTab.LoginAccount(m_sEmail, m_sPass, out _uMemberType, out bLoggedIn);
                if (!bLoggedIn)
                {
                    m_ExitState = 0;
                    int nErrCode;
                    m_ExportWebTab.GetLastError(out nErrCode);
                    string errMessage;
                    // The caps-lock hint is appended when the state returned for the caps key is
                    // nonzero, so a rejected password typed with caps on gets the extra
                    // explanation.
                    short keyState = Win32API.GetKeyState(Win32API.VK_CAPITAL);
                    bool capState = (keyState & 0xffff) != 0;
                    switch (nErrCode)
                    {
                        case (int)AddonManagerLib.ErrorCode.RD_ERR_HTTP_PassPhrase:
                        case (int)AddonManagerLib.ErrorCode.RD_ERR_HTTP_UserPass:
                            errMessage = global::ExportWebTabDll.Properties.Resources.ExportWebTabDllLoginError1;
                            if (capState)
                            {
                                errMessage += global::ExportWebTabDll.Properties.Resources.ExportWebTabDllLoginError2;
                            }
                            break;
                        case (int)AddonManagerLib.ErrorCode.RD_ERR_HTTP_FreeTrial:
                            errMessage = global::ExportWebTabDll.Properties.Resources.ExportWebTabDllLoginError3;
                            break;
                        // Other errors are split by network availability. With no network, the
                        // same message as the free-trial case is shown; otherwise a separate
                        // generic message is shown.
                        default:
                            // Check IP
                            if (!NetworkInterface.GetIsNetworkAvailable())
                            {
                                errMessage = global::ExportWebTabDll.Properties.Resources.ExportWebTabDllLoginError3;
                            }
                            else
                            {
                                errMessage = global::ExportWebTabDll.Properties.Resources.ExportWebTabDllLoginError4;
                            }
                            break;
                    }
                    // The form is re-enabled before the message box, so the user can retry after
                    // dismissing it.
                    CloseWaitDialog();
                    MessageBox.Show(errMessage, m_sProductName);
                }
                else
                {
                    // The exit state is set before Close, so the caller sees 1 once ShowDialog
                    // returns.
                    m_ExitState = 1;
                    CloseWaitDialog();
                    Close();
                }
            }
            else
            {
                MessageBox.Show(global::ExportWebTabDll.Properties.Resources.ExportWebTabDllFillInEmailMsg, m_sProductName);
            }

        }

        private void SignInWin_Loaded(object sender, RoutedEventArgs e)
        {
            BtnSignIn.Focus();
        }

        private void BtnSignIn_Clicked(object sender, RoutedEventArgs e)
        {
            LogIn();
        }

        /// <summary>
        /// If this window was opened from a sign-up window, that owner is refocused and this one
        /// closes instead of stacking a second sign-up window.
        /// </summary>
        private void hyplnkSignUp_Clicked(object sender, RoutedEventArgs e)
        {
            if (Owner != null)
            {
                BridanexSignUpWin win = Owner as BridanexSignUpWin;
                if (win != null)
                {
                    win.Focus();
                    m_ExitState = 0;
                    this.Close();
                    return;
                }
            }

            // Otherwise a new sign-up dialog runs modally, owned by this window and given the same
            // engine, OEM id and product name. This window then closes with exit state 0, whatever
            // the sign-up outcome.
            BridanexSignUpWin dlg = new BridanexSignUpWin();
            dlg.GetExportWebTabEngine(m_ExportWebTab);
            dlg.Owner = this;
            dlg.SetOemId(_oemid);
            dlg.SetProductName(m_sProductName);
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.ShowDialog();
            m_ExitState = 0;
            this.Close();
        }

        private void hyplnkForgotPass_Clicked(object sender, RoutedEventArgs e)
        {
            Process.Start(STRFORGOTPASSURL);
        }

        private void hyplnkWhatShwup_Clicked(object sender, RoutedEventArgs e)
        {
            // One specific OEM id opens a fixed page; every other id uses the URL from the
            // resources.
            if ("0344" == _oemid)
            {
                Process.Start("www.talmedor.jp/rd7/shwup/");
            }
            else
            {
                Process.Start(STRWHATBRIDANEXURL);
            }
        }

        private void TxtBoxEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                LogIn();
        }

        private void PassBoxPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                LogIn();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds a borderless window at 80% opacity, sized to the main grid, with a rounded
        /// message box centered on a background fill.
        /// </summary>
        private void PopupWaitDialog(string waitMessage)
        {
            waitDialog = new Window();
            waitDialog.WindowStyle = WindowStyle.None;
            waitDialog.AllowsTransparency = true;
            waitDialog.Width = gridMainLayout.ActualWidth;
            waitDialog.Height = gridMainLayout.ActualHeight;
            waitDialog.Opacity = 0.8;

            Grid rootGrid = new Grid();

            Border border = new Border();
            border.Background = (Brush)Application.Current.Resources["CommonContentBackgroundBrush"];
            rootGrid.Children.Add(border);

            Border roundCorner = new Border();
            roundCorner.CornerRadius = new CornerRadius(8.0);
            roundCorner.Background = (Brush)Application.Current.Resources["CommonContentBackgroundBrush"];
            roundCorner.BorderBrush = (Brush)Application.Current.Resources["CommonBorderBrush"];
            roundCorner.VerticalAlignment = VerticalAlignment.Center;
            roundCorner.HorizontalAlignment = HorizontalAlignment.Center;
            roundCorner.Height = 100.0;

            TextBlock message = new TextBlock();
            message.Foreground = (Brush)Application.Current.Resources["CommonForegroundBrush"];
            message.FontFamily = (FontFamily)Application.Current.Resources["CommonFontFamily"];
            message.TextWrapping = TextWrapping.Wrap;
            message.Text = waitMessage;

            message.Margin = new Thickness(20.0);
            roundCorner.Child = message;
            rootGrid.Children.Add(roundCorner);

            waitDialog.Content = rootGrid;

            // PointToScreen returns device pixels, while Left and Top take 96-dpi units, so the
            // position is divided by the DPI scale. At 144 dpi the scale is 1.5, and a screen x of
            // 300 becomes a Left of 200.
            Point sigInWindowPosition = gridMainLayout.PointToScreen(new Point(0, 0));
            Point sigInWindowDPI = Utils.GetDPI(this);
            double dWidthScale = sigInWindowDPI.X / 96.0f;
            double dHeightScale = sigInWindowDPI.Y / 96.0f;
            waitDialog.Left = (int)Math.Floor(sigInWindowPosition.X / dWidthScale);
            waitDialog.Top = (int)Math.Floor(sigInWindowPosition.Y / dHeightScale);

            // Input is blocked while waiting by disabling the enclosing Dialog found by
            // VisualTreeWalker, or this window if there is none.
            Dialog ancestor = VisualTreeWalker.FindVisualParent<Dialog>(this);

            if (ancestor != null)
            {
                ancestor.IsEnabled = false;
                ancestor.Cursor = Cursors.Wait;
            }
            else
            {
                this.IsEnabled = false;
                this.Cursor = Cursors.Wait;
            }

            waitDialog.Cursor = Cursors.Wait;
            waitDialog.Show();

        }

        /// <summary>
        /// Must follow PopupWaitDialog, since it closes waitDialog without checking. It re-enables
        /// both the ancestor and this window, which covers whichever one PopupWaitDialog disabled.
        /// </summary>
        private void CloseWaitDialog()
        {
            Dialog ancestor = VisualTreeWalker.FindVisualParent<Dialog>(this);

            if (ancestor != null)
            {
                ancestor.IsEnabled = true;
                ancestor.Cursor = Cursors.Arrow;
            }

            this.IsEnabled = true;
            this.Cursor = Cursors.Arrow;
            waitDialog.Cursor = Cursors.Arrow;
            waitDialog.Close();
        }
    }
}
