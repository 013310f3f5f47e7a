using System.Collections.Generic;
using System.Windows.Forms;

namespace GsEditor
{
    // Placeholder until its issue writes this dialog.
    public class FrmRename : Form
    {
        public FrmRename(string type, string parentName, string name) { } public bool IsRenamed; public string NewName;
    }
}
