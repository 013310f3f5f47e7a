using System.Collections.Generic;
using System.Windows.Forms;

namespace GsEditor
{
    // Placeholder until its issue writes this dialog.
    public class FrmNew : Form
    {
        public FrmNew(string type, string category, RichTextBox richTextBox) { } public bool IsArticleAdded;
    }
}
