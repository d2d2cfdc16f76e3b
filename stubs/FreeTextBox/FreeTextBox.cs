// Stand-in for the FreeTextBox rich text editor, which no package registry serves here:
// a plain text area whose posted value (HTML included) is its Text.
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
    public class FreeTextBox : TextBox
    {
        public FreeTextBox()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }
}
