/*
 * Runs an account sign-up dialog that collects an email, password and name, checks the email's
 * shape locally, and asks the engine passed to GetExportWebTabEngine to create the account. It can
 * also open a SignInWin as an alternative. The outcome is kept in m_ExitState, together with the
 * email, password and member type, and callers read these through the getters after the dialog
 * closes. The engine, OEM id and product name should be set before the dialog is shown, because
 * the button handlers and the sign-in window use them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Toolbox;

using AddonManagerLib;
using System.Diagnostics;
using System.Security.Cryptography;
using ExportWebTabDll.Properties;

namespace ExportWebTabDll
{
	public partial class BridanexSignUpWin : Dialog
	{
		/// <summary>
		/// Values returned by GetExitState: 0 if the user declined or closed, 1 after a successful
		/// CreateAccount, 2 after signing in through SignInWin.
		/// </summary>
		private const int EXIT_STATE_DO_NOTHING = 0;
		private const int EXIT_STATE_ACCOUNT_CREATED = 1;
		private const int EXIT_STATE_SIGNED_IN = 2;
		/// <summary>
		/// SignInWin's own exit code for a successful sign-in. The switch below also compares that
		/// window's result against EXIT_STATE_DO_NOTHING, so 0 is shared by both windows.
		/// </summary>
		private const int SIGNIN_WIN_EXIT_SIGNED_IN = 1;
		/// <summary>
		/// Codes reported by the engine's GetLastError after a failed CreateAccount, each mapped to
		/// its own message.
		/// </summary>
		private const int LAST_ERROR_MAIL_ADDR_REGISTERED = 24;
		private const int LAST_ERROR_INVALID_MAIL_ADDR = 23;

		private MVExportWebTab m_ExportWebTab = null;
		private int m_ExitState;
		private string m_sEmail;
		private string m_sPass;
		private string m_sName;
		private string _oemid;
		private UInt32 _uMemberType;

		string STRWHATBRIDANEXURL = Properties.Resources.ImportBridanexDllSTRWHATBRIDANEXURL;
		private string m_sProductName = "talmedor Reveal";
		public BridanexSignUpWin()
		{
			InitializeComponent();
			ResourcesReplacement();
			m_ExitState = EXIT_STATE_DO_NOTHING;
		}
		private void ResourcesReplacement()
		{
			if(this.Resources["MainPanelBorderThickness"] != null && 
				Application.Current.Resources["DialogMainPanelBorderThickness"] != null)
			{
				this.Resources["MainPanelBorderThickness"] = (Thickness)Application.Current.Resources["DialogMainPanelBorderThickness"];
			}
		}
		public void SetOemId( string oemid )
		{
			this._oemid = oemid;
		}
		
		public void SetProductName(string sName)
		{
			m_sProductName = sName;
		}
		
		public void GetExportWebTabEngine(MVExportWebTab mvExportEngine)
		{
			this.m_ExportWebTab = mvExportEngine;
		}

		public int GetExitState()
		{
			return this.m_ExitState;
		}
		
		public UInt32 GetMemberType()
		{
			return _uMemberType;
		}
		
		public string RetrieveEmail()
		{
			return m_sEmail;
		}

		
		public string RetrievePass()
		{
			return m_sPass;
		}

		private void BtnCreatAcc_Clicked(object sender, RoutedEventArgs e)
		{
			Boolean bCreateAccSuccess = false;
			Int32 ilastError = -1;
			m_sEmail = this.HintedTxtBoxEmail.Text;
			m_sPass = this.PassBoxPassword.Password;
			String sPassConfirm = this.PassBoxPasswordConfirm.Password;
			m_sName = this.HintedTxtBoxName.Text;

			// A mismatch is reported only when the password is not blank after trimming. For
			// example, "  " with an empty confirmation passes this check and goes on to the email
			// checks.
			if (m_sPass != sPassConfirm && m_sPass.Trim() != "")
			{
				MessageBox.Show(Properties.Resources.ExportWebTabDllPasswordNotMatchMsg, m_sProductName);
				return;
			}
			else if (m_sEmail.Length == 0)
			{
				MessageBox.Show(Properties.Resources.ExportWebTabDllFillInEmailMsg, m_sProductName);
				return;
			}
			else
			{
				//
				// Check whether the email address is correct
				//
				int iLocateChar = m_sEmail.LastIndexOf('@');
				// LastIndexOf returns -1 when there is no '@' and 0 when '@' is the first
				// character; both are rejected.
				if(iLocateChar <= 0)
				{
					MessageBox.Show(Properties.Resources.ExportWebTabDllEmailFormatWrongMsg,m_sProductName);
					return;
				}
				else
				{
					// The local part is everything before the last '@', so any '@' found in it
					// means the address had more than one.
					string sPrefixEmail = m_sEmail.Substring(0,iLocateChar);
					if((sPrefixEmail.LastIndexOf('@') >= 0) ||
						(sPrefixEmail.LastIndexOf('\'') >= 0) ||
						(sPrefixEmail.LastIndexOf('$') >= 0) ||
						(sPrefixEmail.LastIndexOf('%') >= 0) ||
						(sPrefixEmail.LastIndexOf('*') >= 0) ||
						(sPrefixEmail.LastIndexOf('(') >= 0) ||
						(sPrefixEmail.LastIndexOf(')') >= 0) ||
						(sPrefixEmail.LastIndexOf('!') >= 0) ||
						(sPrefixEmail.LastIndexOf('#') >= 0) ||
						(sPrefixEmail.LastIndexOf('^') >= 0) ||
						(sPrefixEmail.LastIndexOf('&') >= 0) ||
						(m_sEmail.LastIndexOf('.') <= 0))
					{
						MessageBox.Show(Properties.Resources.ExportWebTabDllEmailFormatWrongMsg,m_sProductName);
						return;
					}

				// The engine reports its result only through the out flag. On failure, the reason
				// is fetched separately with GetLastError.
				m_ExportWebTab.CreateAccount ( this.m_sEmail, this.m_sPass, this.m_sName, out bCreateAccSuccess );

					if( bCreateAccSuccess )
					{
						m_ExitState = EXIT_STATE_ACCOUNT_CREATED;
						Close ();
					}
					else
					{
						m_ExportWebTab.GetLastError(out ilastError);
						if(LAST_ERROR_MAIL_ADDR_REGISTERED == ilastError)
						{
							MessageBox.Show(Properties.Resources.ExportWebTabDllEmailRegedMsg,m_sProductName);
						}
						else if(LAST_ERROR_INVALID_MAIL_ADDR == ilastError)
						{
							MessageBox.Show(Properties.Resources.ExportWebTabDllEmailFormatWrongMsg,m_sProductName);
						}
						else
						{
							MessageBox.Show(Properties.Resources.ExportWebTabDllCreateAccountFailedMsg,m_sProductName);
						}
					}
				}

			}
		}

		private void BtnNoTks_Clicked(object sender, RoutedEventArgs e)
		{
			m_ExitState = EXIT_STATE_DO_NOTHING;
			Close ();
		}

		private void BtnSignIn_clicked(object sender, RoutedEventArgs e)
		{
			SignInWin winSignIn = new SignInWin ();
			winSignIn.SetExportWebTabEngine ( m_ExportWebTab );
			winSignIn.Owner = this;
			winSignIn.SetOemId( _oemid );
            winSignIn.SetProductName(m_sProductName);
			winSignIn.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			int iExitStatus = 0;
			// ShowDialog blocks until the sign-in window closes, so its exit state and credentials
			// are read only after that.
			winSignIn.ShowDialog ();

			iExitStatus = winSignIn.GetExitState();
			switch (iExitStatus)
			{
				// On success, the credentials and member type are copied from the sign-in window
				// so callers of this dialog see them. This dialog then closes as well.
				case SIGNIN_WIN_EXIT_SIGNED_IN:
					m_sEmail = winSignIn.RetrieveEmail();
					m_sPass = winSignIn.RetrievePass();
					this._uMemberType = winSignIn.UMemberType;
					m_ExitState = EXIT_STATE_SIGNED_IN;
					Close();
					break;
				case EXIT_STATE_DO_NOTHING:
					m_ExitState = EXIT_STATE_DO_NOTHING;
					break;
				// Any other code leaves m_ExitState unchanged and keeps this dialog open.
				default:
					break;
			}
		}

		/// <summary>
		/// TextInput fires before the typed text reaches the PasswordBox, so e.Text is appended to
		/// predict whether the password will be non-blank.
		/// </summary>
		private void ChoosePassword_TextInput (object sender, TextCompositionEventArgs e) 
		{
			if (this.PassBoxPassword.Password.Trim() + e.Text != "")
			{
				this.PassBoxPasswordConfirm.Visibility = Visibility.Visible;
				this.LabelPasswordConfirm.Visibility = Visibility.Visible;
			}
			else
			{
				this.PassBoxPasswordConfirm.Visibility = Visibility.Hidden;
				this.LabelPasswordConfirm.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Also covers deletions and pastes, which do not raise TextInput. The confirm box is shown
		/// only while the trimmed password is non-empty.
		/// </summary>
		private void ChoosePassword_PassChanged (object sender, RoutedEventArgs e) 
		{
			if (this.PassBoxPassword.Password.Trim() != "")
			{
				this.PassBoxPasswordConfirm.Visibility = Visibility.Visible;
				this.LabelPasswordConfirm.Visibility = Visibility.Visible;
			}
			else
			{
				this.PassBoxPasswordConfirm.Visibility = Visibility.Hidden;
				this.LabelPasswordConfirm.Visibility = Visibility.Hidden;
			}
		}

		private void hyplnkMoreAboutShwup_Clicked(object sender, RoutedEventArgs e)
		{
			// OEM id "0344" opens a fixed address; every other id, including null, opens the URL
			// from resources.
			if("0344" == _oemid )
			{
				Process.Start("www.talmedor.example/rd7/shwup/");
			}
			else
			{
				Process.Start( STRWHATBRIDANEXURL);
			}
		}
	}//BridanexSignUpWin
//end of namespace ExportWebTabDll
}
