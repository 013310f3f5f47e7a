using System.Reflection;
using System.Windows.Forms;

[assembly: AssemblyVersion("0.1.1.1")]
namespace GsEditor
{
  /// <summary>
  /// 主窗体，应用程序的主窗体
  /// </summary>
  public partial class FrmMain : Form
  {
  }
}
