using System.Windows.Controls;

namespace Toolbox
{
    /// <summary>
    /// The text box of the sign-up window's address and name fields.
    /// </summary>
    public class HintedTextBox : TextBox
    {
    }
}
