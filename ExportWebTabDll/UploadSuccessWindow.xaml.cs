/*
 * Dialog shown after an upload that reports success, links to the album page and can offer embed
 * code to copy. The constructor places the given embed code in its text box. The caller sets
 * ShowEmbedCode and the album URL before the window loads, because OnLoaded uses them to build the
 * message and choose which controls appear. The "here" link opens the stored album URL, and the
 * copy button places the embed code on the clipboard.
 */
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;
using Toolbox;
using System.Windows.Input;
using System.Windows.Documents;

namespace ExportWebTabDll
{
    public partial class UploadSuccessWindow : Dialog
    {
        /// <summary>
        /// Empty until SetAlbumURL is called; the link click passes it directly to Process.Start.
        /// </summary>
        private string m_sAlbumURL;
        private bool m_bHasEmail;
        private bool m_isSourceUploaded;
        private bool m_showEmbedCode;

        #region "Properties"
        public bool ShowEmbedCode
        {
            get { return m_showEmbedCode; }
            set { m_showEmbedCode = value; }
        }

        public bool IsSourceUploaded
        {
            get { return m_isSourceUploaded; }
            set { m_isSourceUploaded = value; }
        }

        public bool BHasEmail
        {
            get { return m_bHasEmail; }
            set { m_bHasEmail = value; }
        }
        #endregion

        public UploadSuccessWindow(string str)
        {
            InitializeComponent();
            m_sAlbumURL = "";
            TxtBoxEmbedCode.Text = str;

            // Select all text when the box gets mouse capture or keyboard focus.
            TxtBoxEmbedCode.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(TxtBoxEmbedCode_GotKeyboardFocus);
            TxtBoxEmbedCode.GotMouseCapture += new MouseEventHandler(TxtBoxEmbedCode_GotMouseCapture);
        }

        private void TxtBoxEmbedCode_GotMouseCapture(object sender, MouseEventArgs e)
        {
            TxtBoxEmbedCode.SelectAll();
        }

        private void TxtBoxEmbedCode_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TxtBoxEmbedCode.SelectAll();
        }

        public void OnLoaded(object sender, RoutedEventArgs e)
        {
            string strSpaceTopRearBeginLink = global::ExportWebTabDll.Properties.Resources.ExportWebTabDllUploadingSuccessfulMessageBegin;
            // The message is cleared before it is rebuilt, so the text is not duplicated if Loaded
            // fires again.
            txtBlkUploadMessage.Inlines.Clear();

            // the link ("here") refers to the generated album URL
            Hyperlink link = new Hyperlink();
            link.Inlines.Add(global::ExportWebTabDll.Properties.Resources.HereText);	// "here"
            txtBlkUploadMessage.Inlines.Add(strSpaceTopRearBeginLink + " ");
            txtBlkUploadMessage.Inlines.Add(link);
            link.Click += new RoutedEventHandler(hyplnkAlbumURL_Click);

            // ShowEmbedCode is read only here, so a change after load takes effect only on a later
            // Loaded.
            if (m_showEmbedCode)
            {
                ButtonCopy.Visibility = Visibility.Visible; 
                lblEmbedCode.Visibility = Visibility.Visible;
                TxtBoxEmbedCode.Visibility = Visibility.Visible;

            }   
            else
            {
                ButtonCopy.Visibility = Visibility.Collapsed;
                lblEmbedCode.Visibility = Visibility.Collapsed;
                TxtBoxEmbedCode.Visibility = Visibility.Collapsed;
            }
        }

        public void SetAlbumURL(string albumURL)
        {
            // store to field...   
            m_sAlbumURL = albumURL;
        }

        public void hyplnkAlbumURL_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(m_sAlbumURL);
        }

        private void ButtonOK_Clicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonCopy_Clicked(object sender, RoutedEventArgs e)
        {
            string str = "";
            if (TxtBoxEmbedCode.Text.Length > 0)
            {
                str = TxtBoxEmbedCode.Text;
            }
            // Passing true asks the clipboard to keep the text after the application exits; an
            // empty box copies an empty string.
            Clipboard.SetDataObject(str, true);
        }
    }
}
