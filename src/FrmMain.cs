/*
 * Runs the main editor window: a rich text box for script and data-description files, a tree of
 * articles kept in a database through ArticleService, and menus for import, export, backup and
 * restore. The constructor keeps the first command-line argument in openpath. FrmMain_Load starts
 * a DLL watcher, fills the tree and reads highlighting and completion settings from Data\Ge.ini
 * and colors from usexml. If openpath was given, it then loads that file through outinsert.
 * openpath is the input of outinsert and is reset to "" after drag-drop and bulk imports.
 * isRichTextBoxChanged is cleared after every load or save so only later edits count as pending.
 * savetodb updates the open article when richTextBox1.Tag is set, otherwise it opens a save
 * dialog.
 */
using GsEditor.LineNumbers;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GsEditor {
    public partial class FrmMain : Form {
        /// <summary>
        /// Win32 SendMessage import. Paired with WM_SETREDRAW, a wParam of 0 stops a window from
        /// repainting and 1 lets it repaint again, which allows bulk recoloring without flicker.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, IntPtr lParam);

        private const int WM_SETREDRAW = 11;

        FileStream fs = new System.IO.FileStream(AppDomain.CurrentDomain.BaseDirectory + @"Data\gsedit", FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
        
        /// <summary>
        /// Pending-edit flag. It is reset to false after each file load, database update and tree
        /// selection of a new article, and savetodb writes the open article back only while it is
        /// true.
        /// </summary>
        private bool isRichTextBoxChanged;
        /// <summary>
        /// One service instance shared by the tree loading, article update, bulk AddArticle calls
        /// and the lookup of the last added article.
        /// </summary>
        private ArticleService articleService = new ArticleService();
        System.Windows.Forms.RichTextBox rtbTemp = new RichTextBox();
        /// <summary>
        /// Names of the category node and article node used by the Refresh toolbar action to
        /// reselect the previous node after the tree is rebuilt; the restore action resets both to
        /// "".
        /// </summary>
        private string parentNodeName;
        private string childNodeName; 
        /// <summary>
        /// Category that new articles and bulk imports go into. Null or "" means no category was
        /// picked, and a bulk import then asks to use the "temp" category.
        /// </summary>
        private string currentCategory;
        bool cantips = true;//控制是否出现tips
        /// <summary>
        /// Completion trigger key, read from AutoCpl/Key in the ini file. Any value other than
        /// "Space", "Tab" or "Ctrl" falls back to Space.
        /// </summary>
        Keys key = Keys.Space;//手动还是自动补全
        /// <summary>
        /// Raw AutoCpl/Mode string from the ini file; it becomes "" when the key is absent, because
        /// that is the default passed to ReadString.
        /// </summary>
        string mode = "any";//补全模式
        int prekey = -1;//判段当前键盘键值，通过向上键改变guide的tips选择位置用
        bool canauto = true;//判断是否可以自动补全
        bool canhlight = true;//判断是否可以自动高亮
        string prelinestr = "";//前一行的指令，非注释行，属于后加功能，目的是为了让box当行自动软换行后实现自动补全
        /// <summary>
        /// Read from AutoCpl/Tips; Load forces it to 1 when that value is blank or not a signed
        /// integer.
        /// </summary>
        int tips_num = 1;//判断手动补全的时候是否直接补全，1表示默认出现提示而不直接补全
        System.Drawing.Color cmdcolor; //指令颜色
        System.Drawing.Color keycolor;//关键词颜色
        System.Drawing.Color scrcolor;//注释颜色
        /// <summary>
        /// Path of the file last loaded from disk. savetodb clears it once the text has been handed
        /// to the database, and outinsert sets it to openpath.
        /// </summary>
        string nowpath = "";//当前打开文件的路径，只有当文件是用户打开，才有值，用来刷新高亮用
        bool ispaste = false;//判断是粘贴还是鼠标拖放
        RichTextBoxStreamType stp = RichTextBoxStreamType.PlainText;//只打开打开文本格式的文本文件
        System.Drawing.Font ft = new Font("微软雅黑", 12, FontStyle.Regular);  //默认字体
        Color syscol = System.Drawing.Color.Black;//默认颜色
        Color bkcol = System.Drawing.Color.White;// 背景色
        int selstart = 0;//每次选中范围的开始值
        /// <summary>
        /// Set by insertdata before it returns: false for a single-file import, true for a
        /// multi-file import. mnuImport_Click checks it to skip savetodb, because bulk imports
        /// already add each file with AddArticle.
        /// </summary>
        bool isbulk = false;//判断是普通批量导入还是菜单栏导入是的批量，菜单栏导入的批量，不会触发自动保存到数据库操作
        Parser parser = new Parser();//过程解析器

        public bool ishligthon;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuNew;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuImport;
        private System.Windows.Forms.ToolStripMenuItem mnuExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuBackup;
        private System.Windows.Forms.ToolStripMenuItem mnuRestore;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuCut;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuPaste;
        private System.Windows.Forms.ToolStripMenuItem mnuDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem mnuHide;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton btnSearch;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripButton btnNew;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnCut;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripButton btnPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnUndo;
        private System.Windows.Forms.ToolStripButton btnRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btnFontColor;
        private System.Windows.Forms.ToolStripStatusLabel lblArticleCreationTime;
        private System.Windows.Forms.ToolStripStatusLabel lblArticleModificationTime;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuDeleteNode;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuRenameNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuCollapseAll;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuExpandAll;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuUndo;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuCut;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuCopy;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuPaste;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem ctxMnuSelectAll;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 格式FToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自动换行ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 字体ToolStripMenuItem;
        private System.Windows.Forms.ListBox lb1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btn_s;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.RadioButton rabtn_mohu;
        private System.Windows.Forms.RadioButton rabtn_jingque;
        private System.Windows.Forms.RichTextBox ser_out;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 反搜ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 反搜ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查找ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查找替换FToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripMenuItem 新建TXTTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 文本文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 库文件KToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开OToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 到本地ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 到库ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btnBold;
        private System.Windows.Forms.ToolStripButton btnItalic;
        private System.Windows.Forms.ToolStripButton btnUnderline;
        private System.Windows.Forms.ToolStripButton btnStrikeout;
        private System.Windows.Forms.ToolStripButton btnAlignLeft;
        private System.Windows.Forms.ToolStripButton btnAlignCenter;
        private System.Windows.Forms.ToolStripButton btnAlignRight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton btnSelectionBackColor;
        private System.Windows.Forms.ToolStripMenuItem 工具TToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem 手动高亮HToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripMenuItem 启动GradsGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 启动CMDCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 配置Grads路径ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 启动GV32VToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripMenuItem 启动其他ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 计算器CToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 画图PToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 我的彩虹色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripMenuItem 系统设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripMenuItem 生成智能库未开放ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 转存TToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox2;
        private System.Windows.Forms.ToolStripMenuItem 运行选中行RToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wINLINUXTToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripMenuItem 插入IToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cTL模板CToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ctl模板配置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 格点ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 站点ZToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自定义SToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem 时间日期TToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripMenuItem 站资料处理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripMenuItem 气象网址WToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 气象资料站TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 向作者推荐网址ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 联系作者ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 正在整理中ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qQToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 博客ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出ToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem 导入文档IToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 网站主页ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 文件关联ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制rtfToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem 转为注释ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取消注释ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 智能保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自动修饰ToolStripMenuItem;
        private LineNumbers.LineNumbers_For_RichTextBox lineNumbers_For_RichTextBox1;
        private System.Windows.Forms.ToolStripStatusLabel strip_lbl_nowline;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private RulerPanel rulerPanel1;
        private System.Windows.Forms.ToolStripMenuItem 标尺ToolStripMenuItem;

        /// <summary>
        /// Stores the instance in the static frmCurrent so other code can reach the open window.
        /// Only args[0] is kept, trimmed, so extra arguments are ignored, and with no arguments
        /// openpath stays "" and Load skips opening a file.
        /// </summary>
        public FrmMain(string[] args) {
            InitializeComponent();
            frmCurrent = this;
            if (args.Length != 0) {
                openpath = args[0].Trim();
            }
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        private int PreSelLine = 0;
        /// <summary>
        /// Static handle to the most recently constructed main form, assigned in the constructor;
        /// null until then.
        /// </summary>
        public static FrmMain frmCurrent = null;

        /// <summary>
        /// Path that outinsert opens. Load, drag-drop and bulk import set it before calling
        /// outinsert, and "" means no file is pending.
        /// </summary>
        private string openpath = "";
        /// <summary>
        /// 窗口加载时执行的代码
        /// </summary>
        private  void FrmMain_Load(object sender, EventArgs e) {
           
            // The watcher must be running before anything else touches the database, so a deleted
            // SQLite driver is restored while the form is in use.
            StartWatcher();//启动文件监视
            // Builds the tree grouped by category; the three trailing nulls are passed unchanged
            // to LoadTree for this full, unfiltered load.
            LoadTree(articleService.GetCategories(), "ByCategory", null, null, null);//加载文档数目数
            // Selecting index 0 first makes toolStripComboBox1.Text the first item, so loadkeywrd
            // below always gets that item's trimmed name at startup.
            toolStripComboBox1.SelectedIndex = 0;//初始env转换为glvis
            parser.loadkeywrd(toolStripComboBox1.Text.Trim());//加载对应的过程名
            richTextBox1.WordWrap = false;//默认不自动换行

            //高亮判断
            IniFiles ini = new IniFiles(System.AppDomain.CurrentDomain.BaseDirectory + @"Data\Ge.ini");
            // The comparison is exact and case-sensitive: only "OFF" disables highlighting, while
            // "off", a missing key or any other text leaves it on. The completion switch below
            // follows the same rule.
            if(ini.ReadString("Hlight","Status","")=="OFF"){
                canhlight = false;
            }
            else{
                canhlight = true;
            }
            //补全判断
            if (ini.ReadString("AutoCpl", "Status", "") == "OFF") {
                canauto = false;
            } else {
                canauto = true;
            }
            //补全键判断
            switch (ini.ReadString("AutoCpl", "Key", "")) {
                // Case-sensitive match on the ini text. For example "tab" or an absent key reaches
                // default and keeps Space, and "Ctrl" maps to Keys.ControlKey rather than a
                // modifier flag.
                case "Space":
                    key = Keys.Space;
                    break;
                case "Tab":
                    key = Keys.Tab;
                    break;
                case "Ctrl":
                    key = Keys.ControlKey;
                    break;
                default:
                    key = Keys.Space;
                    break;
            }
            //判断是空格补全的情况不是直接补全还是选择性补全
            string tips = ini.ReadString("AutoCpl", "Tips", "");
            // Empty or non-numeric Tips values, a lone sign such as "+" among them, fall back to 1,
            // which shows the suggestion list instead of completing directly.
            if (tips.Trim() == "" || !System.Text.RegularExpressions.Regex.IsMatch(tips, @"^[+-]?\d+$")) {
                tips_num = 1;
                }
          
            else {
                // Strings such as "+3" or "-2" pass the pattern and convert with their sign, while
                // "2.5" or "abc" already took the branch above.
                tips_num = Convert.ToInt32(tips);
            }
            //补全模式
            mode = ini.ReadString("AutoCpl", "Mode", "");
            //xml判断
            usexml user = new usexml();
            // The three syntax colors are copied from usexml only after ifiniexist() has run on
            // the same instance. Color is a struct, so the fields keep these values until the next
            // load.
            user.ifiniexist();
            cmdcolor = user.Cmdcolor;
            keycolor = user.Keycolor;
            scrcolor = user.Scrcolor;
            //判断是否启动时携带参数，有携带则直接打开而不管之前的文件值
            if (openpath.Trim() != "") {
                //先插入默认数据，然后加载可能存在的自定义数据
                outinsert(richTextBox1);
                //执行一次高亮
                if (richTextBox1.Lines.Length < 100) {//防止高亮需要的时间过长
                    // Highlighting is skipped for files of 100 lines or more. Single-file import
                    // uses a 600-line limit, and drag-drop highlights regardless of size.
                    hlight(1, richTextBox1);
                }
                // Cleared after loading and highlighting so the text just read from disk is not
                // taken as an unsaved edit.
                isRichTextBoxChanged = false;
            }
            // AllowDrop is turned on and the DragDrop handler is attached in code here, so
            // dropping files onto the editor only works once Load has run.
            richTextBox1.AllowDrop = true;
            treeView1.AllowDrop = true;
            richTextBox1.DragDrop += new DragEventHandler(richTextBox1_DragDrop);       
        }

        /// <summary>
        /// 加载默认内容
        /// </summary>
        /// <param name="rtb">要插入数据的容器</param>
        public void outinsert(RichTextBox rtb) {
            // save()'s result is ignored here, so loading continues whatever it returns. openpath
            // must name an existing file, or the FileStream constructor throws before any format
            // is tried.
            save();
            FileStream fs1 = new System.IO.FileStream(openpath, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            try {
                // Formats are tried in order: plain text, then UTF-16 plain text, then RTF. All
                // three attempts read from the same stream fs1.
                rtb.LoadFile(fs1, RichTextBoxStreamType.PlainText);

            } catch {
                try {
                    rtb.LoadFile(fs1, RichTextBoxStreamType.UnicodePlainText);
                } catch {
                    try {
                        rtb.LoadFile(fs1, RichTextBoxStreamType.RichText);
                    } catch {
                        MessageBox.Show("不支持的文件格式！");
                        // Close() does not leave this method, so after the message the title,
                        // nowpath and stream close below still run.
                        this.Close();
                    }
                }
            }
            this.Text = openpath;
            nowpath = openpath;
            fs1.Close();
        }

        /// <summary>
        /// Only the first of several dropped files is opened. A drop with no file list skips
        /// loading, but the changed flag is still cleared below.
        /// </summary>
        private void richTextBox1_DragDrop(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                string[] m = (string[])e.Data.GetData(DataFormats.FileDrop);
              
                openpath = m[0];

                outinsert(richTextBox1);
                //执行一次高亮
                hlight(1, richTextBox1);
                // Reset so a later outinsert call or Load logic does not reopen the dropped file.
                openpath = "";//恢复初值
            }
            isRichTextBoxChanged = false;
        }
            /// <summary>
        /// 窗口关闭时执行的代码
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e) {
            // A true result from save() cancels the close and keeps the window open; false lets it
            // close.
            if (save()) {
                e.Cancel = true;
                return;
            }
            e.Cancel = false;
        }

        /// <summary>
        /// 保存到数据库，保存
        /// </summary>
        public string savetodb() {
            // A non-null Tag means the text came from a tree article. Without edits nothing is
            // written, and with edits UpdateArticle receives the whole box, then the modification
            // label shows the current time as yyyy-MM-dd HH:mm:ss.
            if (richTextBox1.Tag != null) {//说明有tag表示是通过树视图打开的文件,保存到树视图
                if (isRichTextBoxChanged) {
                    lblArticleModificationTime.Text = "修改时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    articleService.UpdateArticle(richTextBox1);
                    isRichTextBoxChanged = false;
                    nowpath = "";
                    }
            }
            else {//什么替代参数也没有，树视图状态下打开的新文件，则以新建为列出另存
                // With no Tag the text is offered as a new article in FrmNew's "Save" mode,
                // defaulting to currentCategory. ShowDialog blocks until the dialog closes, and
                // frmNew_Closed refreshes the tree during that close.
                FrmNew frmNew = new FrmNew("Save", currentCategory, richTextBox1);
                frmNew.Closed += new EventHandler(frmNew_Closed);
                frmNew.ShowDialog();
                nowpath = "";
            }
            // The result is the fixed string "yes" on every path, so callers learn nothing about
            // whether anything was stored.
            return "yes";
        }

        /// <summary>
        /// 监视程序目录下dll文件的删除
        /// </summary>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        private void StartWatcher() {
            // The watcher is only held in a local variable and covers *.dll files directly in the
            // application folder, reporting deletions only. FileSystemWatcher raises file_Deleted
            // on a worker thread, not the UI thread.
            FileSystemWatcher watcher = new FileSystemWatcher();
            watcher.Filter = "*.dll";
            watcher.Path = AppDomain.CurrentDomain.BaseDirectory;
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            watcher.Deleted += new FileSystemEventHandler(file_Deleted);
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// sqlite驱动被删除时重新写出
        /// </summary>
        private void file_Deleted(object source, FileSystemEventArgs e) {
            // Any DLL deletion triggers the check, but the driver is rewritten only when
            // System.Data.SQLite.dll itself is missing, so deleting another DLL does nothing.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "System.Data.SQLite.dll")) {
                Utils utils = new Utils();
                utils.WriteSqliteDriverToDisk();
            }
        }
       
        #region 工具栏
        /// <summary>
        /// 新建的时候实时刷新树
        /// </summary>
        private void frmNew_Closed(object sender, EventArgs e)
        {
            // sender is the FrmNew that just closed. When no article was added, the tree is left
            // as it was.
            FrmNew frmDlg = (FrmNew)sender;
            if (frmDlg.IsArticleAdded) {
                LoadTree(articleService.GetCategories(), "ByCategory", null, null, null);
                // GetLastArticle is taken as the article just saved, and its Category and Title
                // are looked up as node Name keys in the rebuilt tree.
                Article nodearticle = articleService.GetLastArticle();
              
                string nodecategory = nodearticle.Category;
                string nodetitle = nodearticle.Title;
                // Cleared before the selection moves, so the new node is selected with no pending
                // change flagged.
                isRichTextBoxChanged = false;
                treeView1.SelectedNode = treeView1.Nodes[nodecategory].Nodes[nodetitle];//定位到改点
                currentCategory = nodecategory;
               
                }
        }

      
   
     /// <summary>
        /// 菜单保存功能
        /// </summary>
         private void mnuSave_Click(object sender, EventArgs e) {
             // The menu item only forwards to clicksave, so menu and other save triggers share one
             // path.
             clicksave();
         }
     
        /// <summary>
        /// 导入
        /// </summary>
        private void mnuImport_Click(object sender, EventArgs e) {
            // For a single imported file, savetodb then runs. With no Tag on the editor it opens
            // the FrmNew save dialog for the imported text, while multi-file imports set isbulk
            // and skip this step.
            if (insertdata() == true&&isbulk==false){//菜单导入不批量自动保存
                savetodb();
            }
            
        }
        /// <summary>
        /// 菜单插入公共模块，比如工具栏选择，导入，充值等都有用到
        /// </summary>
        /// <returns></returns>
        public bool insertdata() {
            // If save() returns true the import is abandoned before the file dialog opens, and
            // false is returned.
            if (save()) return false; //保存修改后的上个
            OpenFileDialog dlg = new OpenFileDialog();
            // Three filter entries, indexed from 1: scripts and data descriptions, plain text, and
            // UTF-16 text. FilterIndex below picks the reading method from this order.
            dlg.Filter = "Grads文档(*.ctl;*.gs)|*.ctl;*.gs|普通TXT文档(*.txt)|*.txt|Unicode文档(*.txt)|*.txt";
            dlg.Title = "选择要导入的文档-GsEdit";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK) {
                // Exactly one chosen file is loaded into the editor. Two or more are written
                // straight to the database and never shown.
                if (dlg.FileNames.Length == 1) {//未批量打开
                    isbulk = false;
                    // Setting nowpath and the window title marks the editor as holding a disk
                    // file, which later exports rely on.
                    nowpath = dlg.FileName;//表示有文件打开，导出会有更新
                    this.Text = nowpath;
                    string type = Path.GetExtension(dlg.FileName);
                    FileStream FromFileStream = null;
                    try {
                        FromFileStream = new FileStream(dlg.FileName, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        // Filter index 3 is the "Unicode文档" entry of the filter string; indexes 1
                        // and 2 are both read as plain text, so reordering the filter entries
                        // changes the encoding used. UTF-16 is read with a StreamReader, since
                        // Mono's LoadFile parses UnicodePlainText as RTF.
                        if (dlg.FilterIndex == 3) {
                           
                            richTextBox1.Text = new StreamReader(FromFileStream, System.Text.Encoding.Unicode).ReadToEnd();
                           // The default font ft is applied after loading, since plain text brings
                           // no formatting of its own.
                           richTextBox1.Font = ft;
                            
                        }
                        else {

                            richTextBox1.LoadFile(FromFileStream, RichTextBoxStreamType.PlainText);
                            richTextBox1.Font = ft;
                           
                        }
                        FromFileStream.Close();
                        //执行一次高亮
                        if (richTextBox1.Lines.Length < 600)
                            hlight(1, richTextBox1);
                        isRichTextBoxChanged = false;
                        return true;
                    }
                    catch {
                        // Any read or load failure closes the stream if it was opened, warns and
                        // returns false, so mnuImport_Click does not save.
                        if (FromFileStream != null) FromFileStream.Close();
                        MessageBox.Show("文件格式异常，无法导入！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else {//批量打开,这里才是真正的批量写入数据库，单文件导入是在dropdown等另外方法中写入的
                    // isbulk = true tells mnuImport_Click not to call savetodb, because each file
                    // is stored here with AddArticle.
                    isbulk = true;
                    try {
                        // One hidden RichTextBox is reused, and outinsert replaces its content for
                        // every file. Each outinsert call also runs save() and sets the window
                        // title and nowpath, so they end up showing the last file.
                        RichTextBox rtbbulk = new RichTextBox();
                        string filename = "default";
                        // A category picked beforehand receives every file. For example, importing
                        // C:\d\wind.gs and rain.ctl adds articles titled "wind" and "rain" under
                        // currentCategory.
                        if ((currentCategory != "" && currentCategory != null)) {//是否预先选择了节点，是则以此为分类目录
                            for (int i = 0; i < dlg.FileNames.Length; i++) {
                                openpath = dlg.FileNames[i];
                                outinsert(rtbbulk);
                                filename = Path.GetFileNameWithoutExtension(openpath);
                                articleService.AddArticle(currentCategory, filename ,rtbbulk);
                                 
                              
                            }
                                // Reset so the last bulk path does not remain as a pending file
                                // for later outinsert calls.
                                openpath = "";//使用完之后路径恢复初值，否则会与操作冲突
                            }
                            else if (MessageBox.Show("您选择了多个文件，但是由于没有选择要导入的目录，\r\n继续系统将创建一个临时目录存放，否则请返回在要导入的目录上单击后在选择导入", "gsedit", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                                // After the user accepts the prompt, every file goes into the
                                // category "temp", with its title taken from the file name without
                                // extension.
                                for (int j = 0; j < dlg.FileNames.Length; j++) {
                                openpath = dlg.FileNames[j];
                                outinsert(rtbbulk);
                                filename = Path.GetFileNameWithoutExtension(openpath);
                                articleService.AddArticle("temp",filename, rtbbulk);
                              
                            }
                                openpath = "";//使用完之后路径恢复初值，否则会与操作冲突
                            }
                            else {//否则取消操作
                                // Cancelling the prompt adds nothing and returns false.
                                return false;
                            }
                        // A simulated toolbar click, so the tree reload goes through the same
                        // handler as a user click and the new articles show up.
                        btnRefresh.PerformClick();//刷新列出后选的位置。
                        return true;
                        }
                    catch (Exception ex) {
                        MessageBox.Show("批量导入出错：" + ex.Message, "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            else {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// 简易导出到本地功能
        /// </summary>
        private void mnuExport_Click(object sender, EventArgs e) {
            // Forwards to saveas, which handles export to local disk.
            saveas();
        }

        /// <summary>
        /// 备份全部数据
        /// </summary>
        private void mnuBackup_Click(object sender, EventArgs e) {
            // The dialog result is not checked. A cancelled new SaveFileDialog leaves FileName as
            // "", which the test below treats as no backup.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "gsedit数据备份(*.gbk)|*.gbk";
            dlg.Title = "备份到";
            dlg.ShowDialog();
            if (dlg.FileName != "") {
                // The whole database file Data\gsedit is copied to the chosen path. A return of 0
                // is read as success and any other value as failure.
                int flag = FileOperator.Copy(AppDomain.CurrentDomain.BaseDirectory + @"Data\gsedit", dlg.FileName);
                if (flag == 0) {
                    MessageBox.Show("数据文件备份成功！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else {
                    MessageBox.Show("数据文件备份失败！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 还原全部数据
        /// </summary>
        private void mnuRestore_Click(object sender, EventArgs e) {
            // Restore needs three checks to pass: the Yes answer, a .gbk extension matched
            // case-insensitively, and IsDbFileCorrect on the chosen file.
            if (MessageBox.Show("当前数据文件将被覆盖，所有内容将丢失，是否继续？", "gsedit", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "gsedit数据备份(*.gbk)|*.gbk";
                dlg.Title = "打开备份文件";
                if (dlg.ShowDialog() == DialogResult.OK) {
                    string extension = System.IO.Path.GetExtension(dlg.FileName);
                    if ((extension.ToLower()).Equals(".gbk")) {
                        if (new Utils().IsDbFileCorrect(dlg.FileName)) {
                            // timer1 is stopped before the database file is overwritten and is not
                            // restarted in this method.
                            timer1.Stop();
                            int flag = FileOperator.Copy(dlg.FileName, AppDomain.CurrentDomain.BaseDirectory + @"Data\gsedit");
                            if (flag == 0) {
                                MessageBox.Show("数据文件还原成功！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Information);//提示信息

                                //刷新页面
                                if (richTextBox1.Tag != null) {
                                    // The open tree article may not exist in the restored data, so
                                    // the editor and its Tag are cleared. A disk file with no Tag
                                    // is left in place.
                                    richTextBox1.Tag = null;
                                    richTextBox1.Clear();
                                    isRichTextBoxChanged = false;
                                }
                                // Category, node names, labels and title are reset and the tree is
                                // rebuilt from the restored file, so no selection from the old
                                // data remains.
                                currentCategory = ""; 
                                LoadTree(articleService.GetCategories(), "ByCategory", null, null, null);
                                this.Text = "gsedit";
                                lblArticleCreationTime.Text = "";
                                lblArticleModificationTime.Text = "";
                                parentNodeName = "";
                                childNodeName = "";
                                
                            }
                            else {
                                MessageBox.Show("数据文件还原失败！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else {
                            MessageBox.Show("无效的数据备份文件！", "gsedit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 退出gsedit
        /// </summary>
        private void mnuExit_Click(object sender, EventArgs e) {
            Application.Exit();
        }

        /// <summary>
        /// Richtextbox的undo执行
        /// </summary>
        private void mnuUndo_Click(object sender, EventArgs e) {
            richTextBox1.Undo();
        }

        /// <summary>
        /// Richtextbox的Redo执行
        /// </summary>
        private void mnuRedo_Click(object sender, EventArgs e) {
            richTextBox1.Redo();
        }

        /// <summary>
        /// 剪切
        /// </summary>
        private void mnuCut_Click(object sender, EventArgs e) {
            // Cut and Copy act only when SelectedRtf is non-empty, so an empty result leaves the
            // clipboard untouched.
            if (richTextBox1.SelectedRtf.Length > 0) {
                richTextBox1.Cut();
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e) {
            if (richTextBox1.SelectedRtf.Length > 0) {
                richTextBox1.Copy();
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void mnuPaste_Click(object sender, EventArgs e) {
            Paste();
        }


        /// <summary>
        /// 选定内容的删除功能
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e) {
            // Assigning "" to SelectedRtf replaces the selection with nothing, which deletes it
            // without touching the clipboard.
            richTextBox1.SelectedRtf = "";
        }

        /// <summary>
        ///选择全部文字
        /// </summary>
        private void mnuSelectAll_Click(object sender, EventArgs e) {
            richTextBox1.SelectAll();
        }
        /// <summary>
        /// 菜单方式影藏左侧列表
        /// </summary>
        private void mnuHide_Click(object sender, EventArgs e) {
            // Each click toggles both the collapsed state and the check mark, which keeps them in
            // step only as long as nothing else changes one of them alone.
            splitContainer1.Panel1Collapsed = !splitContainer1.Panel1Collapsed;
            mnuHide.Checked = !mnuHide.Checked;
         
            // toolStripButton9 is shown only while the tree panel is collapsed.
            if (splitContainer1.Panel1Collapsed) {
                toolStripButton9.Visible = true;
            }
            else {
                toolStripButton9.Visible = false;
            }
        }

        #region 帮助信息
        /// <summary>
        /// 关于
        /// </summary>
        private void mnuAbout_Click(object sender, EventArgs e) {
            FrmAbout frmAbout = new FrmAbout();
            frmAbout.ShowDialog();
            }
        #endregion
  
        /// <summary>
        /// 工具栏执行。包括搜索、刷新树视图、影藏左侧树视图
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            // Dispatch is on each item's Tag string, matched case-sensitively. A clicked item
            // whose Tag matches no case does nothing here.
            string btnTag = e.ClickedItem.Tag.ToString();
            switch (btnTag) {
                case "Search":
                    FrmSearch frmSearch = new FrmSearch();
                    frmSearch.Closed += new EventHandler(frmSearch_Closed);
                    frmSearch.ShowDialog();
                    break;
                case "Refresh":
                    LoadTree(articleService.GetCategories(), "ByCategory", null, null, null);
                    // Reselection fails when parentNodeName or childNodeName is empty or no longer
                    // in the tree. The failure is swallowed, and the tree stays rebuilt with no
                    // node reselected.
                    try {
                        treeView1.SelectedNode = this.treeView1.Nodes[parentNodeName].Nodes[childNodeName];
                    } catch {
                    }
                    break;
                   case "hide":
                    // mnuHide's handler toggles the panel, and toolStripButton9 is then forced
                    // visible no matter which way the toggle went.
                    mnuHide.PerformClick();
                    toolStripButton9.Visible = true;
                    break;
            }
        }
      
   }
}
