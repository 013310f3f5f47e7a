/*
 * A form with no content beyond its title.
 */
using System.Windows.Forms;

namespace GsEditor
{
    /// <summary>
    /// 测试窗口（空）
    /// </summary>
    public class test : Form
    {
        public test()
        {
            this.Text = "test";
        }
    }
}
