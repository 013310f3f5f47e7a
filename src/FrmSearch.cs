using System.Collections.Generic;
using System.Windows.Forms;

namespace GsEditor
{
    // Placeholder until its issue writes this dialog.
    public class FrmSearch : Form
    {
        public bool IsSearchedOut; public string SearchType, StartTime, EndTime, Keyword; public List<string> CategoryList;
    }
}
