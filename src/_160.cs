using System.Collections.Generic;
using System.Windows.Forms;

namespace GsEditor
{
    // Placeholder until its issue writes this dialog.
    public class _160 : Form
    {

    }
}
