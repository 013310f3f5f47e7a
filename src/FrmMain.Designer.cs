using System.Drawing;
using System.Windows.Forms;

namespace GsEditor
{
    partial class FrmMain
    {
        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new MenuStrip();
            this.mnuFile = new ToolStripMenuItem();
            this.mnuNew = new ToolStripMenuItem();
            this.新建TXTTToolStripMenuItem = new ToolStripMenuItem();
            this.文本文件ToolStripMenuItem = new ToolStripMenuItem();
            this.库文件KToolStripMenuItem = new ToolStripMenuItem();
            this.打开OToolStripMenuItem = new ToolStripMenuItem();
            this.mnuSave = new ToolStripMenuItem();
            this.智能保存ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.mnuImport = new ToolStripMenuItem();
            this.mnuExport = new ToolStripMenuItem();
            this.到本地ToolStripMenuItem = new ToolStripMenuItem();
            this.到库ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.mnuBackup = new ToolStripMenuItem();
            this.mnuRestore = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.mnuExit = new ToolStripMenuItem();
            this.mnuEdit = new ToolStripMenuItem();
            this.mnuUndo = new ToolStripMenuItem();
            this.mnuRedo = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.mnuCut = new ToolStripMenuItem();
            this.mnuCopy = new ToolStripMenuItem();
            this.mnuPaste = new ToolStripMenuItem();
            this.mnuDelete = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.mnuSelectAll = new ToolStripMenuItem();
            this.查找ToolStripMenuItem = new ToolStripMenuItem();
            this.查找替换FToolStripMenuItem = new ToolStripMenuItem();
            this.复制rtfToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator17 = new ToolStripSeparator();
            this.转为注释ToolStripMenuItem = new ToolStripMenuItem();
            this.取消注释ToolStripMenuItem = new ToolStripMenuItem();
            this.自动修饰ToolStripMenuItem = new ToolStripMenuItem();
            this.mnuView = new ToolStripMenuItem();
            this.mnuHide = new ToolStripMenuItem();
            this.标尺ToolStripMenuItem = new ToolStripMenuItem();
            this.格式FToolStripMenuItem = new ToolStripMenuItem();
            this.自动换行ToolStripMenuItem = new ToolStripMenuItem();
            this.字体ToolStripMenuItem = new ToolStripMenuItem();
            this.插入IToolStripMenuItem = new ToolStripMenuItem();
            this.导入文档IToolStripMenuItem = new ToolStripMenuItem();
            this.cTL模板CToolStripMenuItem = new ToolStripMenuItem();
            this.格点ToolStripMenuItem = new ToolStripMenuItem();
            this.站点ZToolStripMenuItem = new ToolStripMenuItem();
            this.自定义SToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripMenuItem();
            this.toolStripMenuItem9 = new ToolStripMenuItem();
            this.toolStripMenuItem10 = new ToolStripMenuItem();
            this.时间日期TToolStripMenuItem = new ToolStripMenuItem();
            this.工具TToolStripMenuItem = new ToolStripMenuItem();
            this.手动高亮HToolStripMenuItem = new ToolStripMenuItem();
            this.运行选中行RToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator15 = new ToolStripSeparator();
            this.启动GradsGToolStripMenuItem = new ToolStripMenuItem();
            this.启动GV32VToolStripMenuItem = new ToolStripMenuItem();
            this.启动CMDCToolStripMenuItem = new ToolStripMenuItem();
            this.启动其他ToolStripMenuItem = new ToolStripMenuItem();
            this.计算器CToolStripMenuItem = new ToolStripMenuItem();
            this.画图PToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator16 = new ToolStripSeparator();
            this.我的彩虹色ToolStripMenuItem = new ToolStripMenuItem();
            this.站资料处理ToolStripMenuItem = new ToolStripMenuItem();
            this.wINLINUXTToolStripMenuItem = new ToolStripMenuItem();
            this.生成智能库未开放ToolStripMenuItem = new ToolStripMenuItem();
            this.设置ToolStripMenuItem = new ToolStripMenuItem();
            this.系统设置ToolStripMenuItem = new ToolStripMenuItem();
            this.配置Grads路径ToolStripMenuItem = new ToolStripMenuItem();
            this.ctl模板配置ToolStripMenuItem = new ToolStripMenuItem();
            this.文件关联ToolStripMenuItem = new ToolStripMenuItem();
            this.气象网址WToolStripMenuItem = new ToolStripMenuItem();
            this.气象资料站TToolStripMenuItem = new ToolStripMenuItem();
            this.向作者推荐网址ToolStripMenuItem = new ToolStripMenuItem();
            this.网站主页ToolStripMenuItem = new ToolStripMenuItem();
            this.mnuHelp = new ToolStripMenuItem();
            this.联系作者ToolStripMenuItem = new ToolStripMenuItem();
            this.qQToolStripMenuItem = new ToolStripMenuItem();
            this.博客ToolStripMenuItem = new ToolStripMenuItem();
            this.正在整理中ToolStripMenuItem = new ToolStripMenuItem();
            this.mnuAbout = new ToolStripMenuItem();
            this.toolStrip2 = new ToolStrip();
            this.btnNew = new ToolStripButton();
            this.btnSave = new ToolStripButton();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton11 = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.btnCut = new ToolStripButton();
            this.btnCopy = new ToolStripButton();
            this.btnPaste = new ToolStripButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.btnUndo = new ToolStripButton();
            this.btnRedo = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.btnBold = new ToolStripButton();
            this.btnItalic = new ToolStripButton();
            this.btnUnderline = new ToolStripButton();
            this.btnStrikeout = new ToolStripButton();
            this.toolStripSeparator10 = new ToolStripSeparator();
            this.btnAlignLeft = new ToolStripButton();
            this.btnAlignCenter = new ToolStripButton();
            this.btnAlignRight = new ToolStripButton();
            this.toolStripSeparator11 = new ToolStripSeparator();
            this.btnFontColor = new ToolStripButton();
            this.btnSelectionBackColor = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.toolStripComboBox1 = new ToolStripComboBox();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton12 = new ToolStripButton();
            this.toolStripButton5 = new ToolStripButton();
            this.toolStripButton6 = new ToolStripButton();
            this.toolStripButton7 = new ToolStripButton();
            this.toolStripButton8 = new ToolStripButton();
            this.toolStripButton9 = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.lblArticleCreationTime = new ToolStripStatusLabel();
            this.lblArticleModificationTime = new ToolStripStatusLabel();
            this.strip_lbl_nowline = new ToolStripStatusLabel();
            this.splitContainer1 = new SplitContainer();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.treeView1 = new TreeView();
            this.toolStrip1 = new ToolStrip();
            this.btnSearch = new ToolStripButton();
            this.btnRefresh = new ToolStripButton();
            this.toolStripButton13 = new ToolStripButton();
            this.tabPage2 = new TabPage();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.btn_s = new Button();
            this.rabtn_jingque = new RadioButton();
            this.rabtn_mohu = new RadioButton();
            this.ser_out = new RichTextBox();
            this.panel1 = new Panel();
            this.rulerPanel1 = new RulerPanel();
            this.lineNumbers_For_RichTextBox1 = new LineNumbers.LineNumbers_For_RichTextBox();
            this.richTextBox1 = new RichTextBox();
            this.lb1 = new ListBox();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.ctxMnuDeleteNode = new ToolStripMenuItem();
            this.ctxMnuRenameNode = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.ctxMnuCollapseAll = new ToolStripMenuItem();
            this.ctxMnuExpandAll = new ToolStripMenuItem();
            this.转存TToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripComboBox2 = new ToolStripComboBox();
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.ctxMnuUndo = new ToolStripMenuItem();
            this.ctxMnuRedo = new ToolStripMenuItem();
            this.toolStripSeparator13 = new ToolStripSeparator();
            this.ctxMnuCut = new ToolStripMenuItem();
            this.ctxMnuCopy = new ToolStripMenuItem();
            this.ctxMnuPaste = new ToolStripMenuItem();
            this.ctxMnuDelete = new ToolStripMenuItem();
            this.toolStripSeparator14 = new ToolStripSeparator();
            this.ctxMnuSelectAll = new ToolStripMenuItem();
            this.反搜ToolStripMenuItem1 = new ToolStripMenuItem();
            this.contextMenuStrip3 = new ContextMenuStrip(this.components);
            this.复制ToolStripMenuItem = new ToolStripMenuItem();
            this.全选ToolStripMenuItem = new ToolStripMenuItem();
            this.反搜ToolStripMenuItem = new ToolStripMenuItem();
            this.导出ToolStripMenuItem = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.components);
            this.timer1 = new Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.mnuFile, this.mnuEdit, this.mnuView, this.格式FToolStripMenuItem, this.插入IToolStripMenuItem,
                this.工具TToolStripMenuItem, this.设置ToolStripMenuItem, this.气象网址WToolStripMenuItem, this.mnuHelp });
            this.menuStrip1.Name = "menuStrip1";
            // 
            // 文件
            // 
            this.mnuFile.Text = "文件(&F)";
            this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuNew, this.新建TXTTToolStripMenuItem, this.打开OToolStripMenuItem, this.mnuSave, this.智能保存ToolStripMenuItem,
                this.toolStripSeparator1, this.mnuImport, this.mnuExport, this.到本地ToolStripMenuItem, this.到库ToolStripMenuItem,
                this.toolStripSeparator2, this.mnuBackup, this.mnuRestore, this.toolStripSeparator3, this.mnuExit });
            this.mnuNew.Text = "新建(&N)";
            this.mnuNew.ShortcutKeys = Keys.Control | Keys.N;
            this.mnuNew.Click += new System.EventHandler(this.新建NToolStripMenuItem_Click);
            this.新建TXTTToolStripMenuItem.Text = "新建(&T)";
            this.新建TXTTToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.文本文件ToolStripMenuItem, this.库文件KToolStripMenuItem });
            this.文本文件ToolStripMenuItem.Text = "文本文件";
            this.文本文件ToolStripMenuItem.Click += new System.EventHandler(this.文本文件ToolStripMenuItem_Click);
            this.库文件KToolStripMenuItem.Text = "库文件(&K)";
            this.库文件KToolStripMenuItem.Click += new System.EventHandler(this.库文件KToolStripMenuItem_Click);
            this.打开OToolStripMenuItem.Text = "打开(&O)";
            this.打开OToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.打开OToolStripMenuItem.Click += new System.EventHandler(this.打开OToolStripMenuItem_Click);
            this.mnuSave.Text = "保存(&S)";
            this.mnuSave.ShortcutKeys = Keys.Control | Keys.S;
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            this.智能保存ToolStripMenuItem.Text = "智能保存";
            this.智能保存ToolStripMenuItem.Click += new System.EventHandler(this.智能保存ToolStripMenuItem_Click);
            this.mnuImport.Text = "导入(&I)";
            this.mnuImport.Click += new System.EventHandler(this.mnuImport_Click);
            this.mnuExport.Text = "导出(&E)";
            this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
            this.到本地ToolStripMenuItem.Text = "保存到本地";
            this.到本地ToolStripMenuItem.Click += new System.EventHandler(this.到本地ToolStripMenuItem_Click);
            this.到库ToolStripMenuItem.Text = "保存到库";
            this.到库ToolStripMenuItem.Click += new System.EventHandler(this.到库ToolStripMenuItem_Click);
            this.mnuBackup.Text = "备份数据(&B)";
            this.mnuBackup.Click += new System.EventHandler(this.mnuBackup_Click);
            this.mnuRestore.Text = "还原数据(&R)";
            this.mnuRestore.Click += new System.EventHandler(this.mnuRestore_Click);
            this.mnuExit.Text = "退出(&X)";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // 编辑
            // 
            this.mnuEdit.Text = "编辑(&E)";
            this.mnuEdit.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuUndo, this.mnuRedo, this.toolStripSeparator4, this.mnuCut, this.mnuCopy, this.mnuPaste, this.mnuDelete,
                this.toolStripSeparator5, this.mnuSelectAll, this.查找ToolStripMenuItem, this.查找替换FToolStripMenuItem,
                this.复制rtfToolStripMenuItem, this.toolStripSeparator17, this.转为注释ToolStripMenuItem, this.取消注释ToolStripMenuItem,
                this.自动修饰ToolStripMenuItem });
            this.mnuUndo.Text = "撤销(&U)";
            this.mnuUndo.ShortcutKeys = Keys.Control | Keys.Z;
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            this.mnuRedo.Text = "重做(&R)";
            this.mnuRedo.ShortcutKeys = Keys.Control | Keys.Y;
            this.mnuRedo.Click += new System.EventHandler(this.mnuRedo_Click);
            this.mnuCut.Text = "剪切(&T)";
            this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
            this.mnuCopy.Text = "复制(&C)";
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            this.mnuPaste.Text = "粘贴(&P)";
            this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            this.mnuDelete.Text = "删除(&D)";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            this.mnuSelectAll.Text = "全选(&A)";
            this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
            this.查找ToolStripMenuItem.Text = "查找";
            this.查找ToolStripMenuItem.Click += new System.EventHandler(this.查找ToolStripMenuItem_Click);
            this.查找替换FToolStripMenuItem.Text = "查找替换(&F)";
            this.查找替换FToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            this.查找替换FToolStripMenuItem.Click += new System.EventHandler(this.查找替换FToolStripMenuItem_Click);
            this.复制rtfToolStripMenuItem.Text = "复制rtf";
            this.复制rtfToolStripMenuItem.Click += new System.EventHandler(this.复制rtfToolStripMenuItem_Click);
            this.转为注释ToolStripMenuItem.Text = "转为注释";
            this.转为注释ToolStripMenuItem.Click += new System.EventHandler(this.转为注释ToolStripMenuItem_Click);
            this.取消注释ToolStripMenuItem.Text = "取消注释";
            this.取消注释ToolStripMenuItem.Click += new System.EventHandler(this.取消注释ToolStripMenuItem_Click);
            this.自动修饰ToolStripMenuItem.Text = "自动修饰";
            this.自动修饰ToolStripMenuItem.Click += new System.EventHandler(this.自动修饰ToolStripMenuItem_Click);
            // 
            // 视图
            // 
            this.mnuView.Text = "视图(&V)";
            this.mnuView.DropDownItems.AddRange(new ToolStripItem[] { this.mnuHide, this.标尺ToolStripMenuItem });
            this.mnuHide.Text = "隐藏左侧列表";
            this.mnuHide.Click += new System.EventHandler(this.mnuHide_Click);
            this.标尺ToolStripMenuItem.Text = "标尺";
            this.标尺ToolStripMenuItem.Click += new System.EventHandler(this.标尺ToolStripMenuItem_Click);
            this.标尺ToolStripMenuItem.EnabledChanged += new System.EventHandler(this.标尺ToolStripMenuItem_EnabledChanged);
            // 
            // 格式
            // 
            this.格式FToolStripMenuItem.Text = "格式(&O)";
            this.格式FToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.自动换行ToolStripMenuItem, this.字体ToolStripMenuItem });
            this.自动换行ToolStripMenuItem.Text = "自动换行";
            this.自动换行ToolStripMenuItem.Click += new System.EventHandler(this.自动换行ToolStripMenuItem_Click);
            this.字体ToolStripMenuItem.Text = "字体";
            this.字体ToolStripMenuItem.Click += new System.EventHandler(this.字体ToolStripMenuItem_Click);
            // 
            // 插入
            // 
            this.插入IToolStripMenuItem.Text = "插入(&I)";
            this.插入IToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.导入文档IToolStripMenuItem, this.cTL模板CToolStripMenuItem, this.时间日期TToolStripMenuItem });
            this.导入文档IToolStripMenuItem.Text = "导入文档(&I)";
            this.导入文档IToolStripMenuItem.Click += new System.EventHandler(this.导入文档IToolStripMenuItem_Click);
            this.cTL模板CToolStripMenuItem.Text = "CTL模板(&C)";
            this.cTL模板CToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.格点ToolStripMenuItem, this.站点ZToolStripMenuItem, this.自定义SToolStripMenuItem });
            this.格点ToolStripMenuItem.Text = "格点";
            this.格点ToolStripMenuItem.Click += new System.EventHandler(this.格点ToolStripMenuItem_Click);
            this.站点ZToolStripMenuItem.Text = "站点(&Z)";
            this.站点ZToolStripMenuItem.Click += new System.EventHandler(this.站点ZToolStripMenuItem_Click);
            this.自定义SToolStripMenuItem.Text = "自定义(&S)";
            this.自定义SToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem2, this.toolStripMenuItem3, this.toolStripMenuItem4, this.toolStripMenuItem5, this.toolStripMenuItem6,
                this.toolStripMenuItem7, this.toolStripMenuItem8, this.toolStripMenuItem9, this.toolStripMenuItem10 });
            this.toolStripMenuItem2.Text = "自定义1";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            this.toolStripMenuItem3.Text = "自定义2";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            this.toolStripMenuItem4.Text = "自定义3";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            this.toolStripMenuItem5.Text = "自定义4";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            this.toolStripMenuItem6.Text = "自定义5";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            this.toolStripMenuItem7.Text = "自定义6";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            this.toolStripMenuItem8.Text = "自定义7";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            this.toolStripMenuItem9.Text = "自定义8";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            this.toolStripMenuItem10.Text = "自定义9";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.toolStripMenuItem10_Click);
            this.时间日期TToolStripMenuItem.Text = "时间日期(&T)";
            this.时间日期TToolStripMenuItem.Click += new System.EventHandler(this.时间日期TToolStripMenuItem_Click);
            // 
            // 工具
            // 
            this.工具TToolStripMenuItem.Text = "工具(&T)";
            this.工具TToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.手动高亮HToolStripMenuItem, this.运行选中行RToolStripMenuItem, this.toolStripSeparator15, this.启动GradsGToolStripMenuItem,
                this.启动GV32VToolStripMenuItem, this.启动CMDCToolStripMenuItem, this.启动其他ToolStripMenuItem, this.toolStripSeparator16,
                this.我的彩虹色ToolStripMenuItem, this.站资料处理ToolStripMenuItem, this.wINLINUXTToolStripMenuItem, this.生成智能库未开放ToolStripMenuItem });
            this.手动高亮HToolStripMenuItem.Text = "手动高亮(&H)";
            this.手动高亮HToolStripMenuItem.Click += new System.EventHandler(this.手动高亮HToolStripMenuItem_Click);
            this.运行选中行RToolStripMenuItem.Text = "运行选中行(&R)";
            this.运行选中行RToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.运行选中行RToolStripMenuItem.Click += new System.EventHandler(this.运行选中行RToolStripMenuItem_Click);
            this.启动GradsGToolStripMenuItem.Text = "启动Grads(&G)";
            this.启动GradsGToolStripMenuItem.Click += new System.EventHandler(this.启动GradsGToolStripMenuItem_Click);
            this.启动GV32VToolStripMenuItem.Text = "启动GV32(&V)";
            this.启动GV32VToolStripMenuItem.Click += new System.EventHandler(this.启动GV32VToolStripMenuItem_Click);
            this.启动CMDCToolStripMenuItem.Text = "启动CMD(&C)";
            this.启动CMDCToolStripMenuItem.Click += new System.EventHandler(this.启动CMDCToolStripMenuItem_Click);
            this.启动其他ToolStripMenuItem.Text = "启动其他";
            this.启动其他ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.计算器CToolStripMenuItem, this.画图PToolStripMenuItem });
            this.计算器CToolStripMenuItem.Text = "计算器(&C)";
            this.计算器CToolStripMenuItem.Click += new System.EventHandler(this.计算器CToolStripMenuItem_Click);
            this.画图PToolStripMenuItem.Text = "画图(&P)";
            this.画图PToolStripMenuItem.Click += new System.EventHandler(this.画图PToolStripMenuItem_Click);
            this.我的彩虹色ToolStripMenuItem.Text = "我的彩虹色";
            this.我的彩虹色ToolStripMenuItem.Click += new System.EventHandler(this.我的彩虹色ToolStripMenuItem_Click);
            this.站资料处理ToolStripMenuItem.Text = "站资料处理";
            this.站资料处理ToolStripMenuItem.Click += new System.EventHandler(this.站资料处理ToolStripMenuItem_Click);
            this.wINLINUXTToolStripMenuItem.Text = "WIN/LINUX(&T)";
            this.wINLINUXTToolStripMenuItem.Click += new System.EventHandler(this.wINLINUXTToolStripMenuItem_Click);
            this.生成智能库未开放ToolStripMenuItem.Text = "生成智能库";
            this.生成智能库未开放ToolStripMenuItem.Click += new System.EventHandler(this.生成智能库未开放ToolStripMenuItem_Click);
            // 
            // 设置
            // 
            this.设置ToolStripMenuItem.Text = "设置(&S)";
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.系统设置ToolStripMenuItem, this.配置Grads路径ToolStripMenuItem, this.ctl模板配置ToolStripMenuItem, this.文件关联ToolStripMenuItem });
            this.系统设置ToolStripMenuItem.Text = "系统设置";
            this.系统设置ToolStripMenuItem.Click += new System.EventHandler(this.系统设置ToolStripMenuItem_Click);
            this.配置Grads路径ToolStripMenuItem.Text = "配置Grads路径";
            this.配置Grads路径ToolStripMenuItem.Click += new System.EventHandler(this.配置Grads路径ToolStripMenuItem_Click);
            this.ctl模板配置ToolStripMenuItem.Text = "ctl模板配置";
            this.ctl模板配置ToolStripMenuItem.Click += new System.EventHandler(this.ctl模板配置ToolStripMenuItem_Click);
            this.文件关联ToolStripMenuItem.Text = "文件关联";
            this.文件关联ToolStripMenuItem.Click += new System.EventHandler(this.文件关联ToolStripMenuItem_Click);
            // 
            // 气象网址
            // 
            this.气象网址WToolStripMenuItem.Text = "气象网址(&W)";
            this.气象网址WToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.气象资料站TToolStripMenuItem, this.向作者推荐网址ToolStripMenuItem, this.网站主页ToolStripMenuItem });
            this.气象资料站TToolStripMenuItem.Text = "气象资料站(&T)";
            this.气象资料站TToolStripMenuItem.Click += new System.EventHandler(this.气象资料站TToolStripMenuItem_Click);
            this.向作者推荐网址ToolStripMenuItem.Text = "向作者推荐网址";
            this.向作者推荐网址ToolStripMenuItem.Click += new System.EventHandler(this.向作者推荐网址ToolStripMenuItem_Click);
            this.网站主页ToolStripMenuItem.Text = "网站主页";
            this.网站主页ToolStripMenuItem.Click += new System.EventHandler(this.网站主页ToolStripMenuItem_Click);
            // 
            // 帮助
            // 
            this.mnuHelp.Text = "帮助(&H)";
            this.mnuHelp.DropDownItems.AddRange(new ToolStripItem[] { this.联系作者ToolStripMenuItem, this.mnuAbout });
            this.联系作者ToolStripMenuItem.Text = "联系作者";
            this.联系作者ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.qQToolStripMenuItem, this.博客ToolStripMenuItem, this.正在整理中ToolStripMenuItem });
            this.qQToolStripMenuItem.Text = "QQ";
            this.qQToolStripMenuItem.Click += new System.EventHandler(this.qQToolStripMenuItem_Click);
            this.博客ToolStripMenuItem.Text = "博客";
            this.博客ToolStripMenuItem.Click += new System.EventHandler(this.博客ToolStripMenuItem_Click);
            this.正在整理中ToolStripMenuItem.Text = "正在整理中...";
            this.正在整理中ToolStripMenuItem.Enabled = false;
            this.mnuAbout.Text = "关于(&A)";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // toolStrip2：常用工具栏（图标缺失，以文字显示）
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this.btnNew, this.btnSave, this.toolStripButton4, this.toolStripButton2, this.toolStripButton11, this.toolStripSeparator6,
                this.btnCut, this.btnCopy, this.btnPaste, this.toolStripSeparator7, this.btnUndo, this.btnRedo, this.toolStripButton3,
                this.toolStripSeparator8, this.btnBold, this.btnItalic, this.btnUnderline, this.btnStrikeout, this.toolStripSeparator10,
                this.btnAlignLeft, this.btnAlignCenter, this.btnAlignRight, this.toolStripSeparator11, this.btnFontColor,
                this.btnSelectionBackColor, this.toolStripSeparator9, this.toolStripComboBox1, this.toolStripButton1, this.toolStripButton12,
                this.toolStripButton5, this.toolStripButton6, this.toolStripButton7, this.toolStripButton8, this.toolStripButton9 });
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStrip2_ItemClicked);
            this.btnNew.Text = "新建";
            this.btnNew.ToolTipText = "新建文本文件";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.toolStripButton4.Text = "打开";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            this.toolStripButton2.Text = "另存";
            this.toolStripButton2.ToolTipText = "另存为本地文件";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            this.toolStripButton11.Text = "到库";
            this.toolStripButton11.ToolTipText = "保存到库";
            this.toolStripButton11.Click += new System.EventHandler(this.toolStripButton11_Click);
            this.btnCut.Text = "剪切";
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            this.btnCopy.Text = "复制";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            this.btnPaste.Text = "粘贴";
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            this.btnUndo.Text = "撤销";
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            this.btnRedo.Text = "重做";
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            this.toolStripButton3.Text = "查找";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            this.btnBold.Text = "B";
            this.btnBold.ToolTipText = "粗体";
            this.btnBold.Font = new Font(this.btnBold.Font, FontStyle.Bold);
            this.btnBold.Click += new System.EventHandler(this.btnBold_Click);
            this.btnItalic.Text = "I";
            this.btnItalic.ToolTipText = "斜体";
            this.btnItalic.Font = new Font(this.btnItalic.Font, FontStyle.Italic);
            this.btnUnderline.Text = "U";
            this.btnUnderline.ToolTipText = "下划线";
            this.btnUnderline.Font = new Font(this.btnUnderline.Font, FontStyle.Underline);
            this.btnStrikeout.Text = "S";
            this.btnStrikeout.ToolTipText = "删除线";
            this.btnStrikeout.Font = new Font(this.btnStrikeout.Font, FontStyle.Strikeout);
            this.btnAlignLeft.Text = "左";
            this.btnAlignLeft.ToolTipText = "左对齐";
            this.btnAlignCenter.Text = "中";
            this.btnAlignCenter.ToolTipText = "居中";
            this.btnAlignRight.Text = "右";
            this.btnAlignRight.ToolTipText = "右对齐";
            this.btnFontColor.Text = "字色";
            this.btnFontColor.ToolTipText = "字体颜色";
            this.btnFontColor.Click += new System.EventHandler(this.btnFontColor_Click_1);
            this.btnSelectionBackColor.Text = "底色";
            this.btnSelectionBackColor.ToolTipText = "背景颜色";
            this.btnSelectionBackColor.Click += new System.EventHandler(this.btnSelectionBackColor_Click);
            this.toolStripComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBox1.Items.AddRange(new object[] { "grads脚本" });
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new Size(90, 25);
            this.toolStripButton1.Text = "高亮";
            this.toolStripButton1.ToolTipText = "手动高亮";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            this.toolStripButton12.Text = "运行";
            this.toolStripButton12.ToolTipText = "在GrADS中运行选中行";
            this.toolStripButton12.Click += new System.EventHandler(this.toolStripButton12_Click);
            this.toolStripButton5.Text = "Grads";
            this.toolStripButton5.ToolTipText = "启动Grads";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            this.toolStripButton6.Text = "GV32";
            this.toolStripButton6.ToolTipText = "启动GV32";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            this.toolStripButton7.Text = "CMD";
            this.toolStripButton7.ToolTipText = "启动CMD";
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            this.toolStripButton8.Text = "彩虹色";
            this.toolStripButton8.ToolTipText = "我的彩虹色";
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            this.toolStripButton9.Text = "显示列表";
            this.toolStripButton9.ToolTipText = "显示左侧列表";
            this.toolStripButton9.Visible = false;
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.lblArticleCreationTime, this.lblArticleModificationTime, this.strip_lbl_nowline });
            this.statusStrip1.Name = "statusStrip1";
            this.lblArticleCreationTime.Name = "lblArticleCreationTime";
            this.lblArticleModificationTime.Name = "lblArticleModificationTime";
            this.strip_lbl_nowline.Name = "strip_lbl_nowline";
            this.strip_lbl_nowline.Spring = true;
            this.strip_lbl_nowline.TextAlign = ContentAlignment.MiddleRight;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new Size(1000, 600);
            this.splitContainer1.SplitterDistance = 230;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            // 
            // tabPage1：文章库
            // 
            this.tabPage1.Controls.Add(this.treeView1);
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "文章库";
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.BeforeSelect += new TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.MouseDown += new MouseEventHandler(this.treeView1_MouseDown);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnSearch, this.btnRefresh, this.toolStripButton13 });
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            this.btnSearch.Text = "搜索";
            this.btnSearch.Tag = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Tag = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.toolStripButton13.Text = "隐藏";
            this.toolStripButton13.ToolTipText = "隐藏左侧列表";
            this.toolStripButton13.Tag = "hide";
            // 
            // tabPage2：智能搜索
            // 
            this.tabPage2.Controls.Add(this.ser_out);
            this.tabPage2.Controls.Add(this.rabtn_mohu);
            this.tabPage2.Controls.Add(this.rabtn_jingque);
            this.tabPage2.Controls.Add(this.btn_s);
            this.tabPage2.Controls.Add(this.textBox1);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "智能搜索";
            this.label1.Location = new Point(6, 8);
            this.label1.Size = new Size(210, 16);
            this.label1.Name = "label1";
            this.label1.Text = "欢迎使用智能搜索！";
            this.textBox1.Location = new Point(6, 30);
            this.textBox1.Size = new Size(150, 21);
            this.textBox1.Name = "textBox1";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.btn_s.Location = new Point(160, 29);
            this.btn_s.Size = new Size(56, 23);
            this.btn_s.Name = "btn_s";
            this.btn_s.Text = "搜索";
            this.btn_s.Click += new System.EventHandler(this.btn_s_Click);
            this.rabtn_jingque.Location = new Point(6, 56);
            this.rabtn_jingque.Size = new Size(60, 20);
            this.rabtn_jingque.Name = "rabtn_jingque";
            this.rabtn_jingque.Text = "精确";
            this.rabtn_jingque.Checked = true;
            this.rabtn_jingque.Click += new System.EventHandler(this.rabtn_jingque_Click);
            this.rabtn_mohu.Location = new Point(80, 56);
            this.rabtn_mohu.Size = new Size(60, 20);
            this.rabtn_mohu.Name = "rabtn_mohu";
            this.rabtn_mohu.Text = "模糊";
            this.rabtn_mohu.Click += new System.EventHandler(this.rabtn_mohu_Click);
            this.ser_out.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ser_out.Location = new Point(6, 80);
            this.ser_out.Size = new Size(210, 480);
            this.ser_out.Name = "ser_out";
            this.ser_out.ReadOnly = true;
            this.ser_out.ContextMenuStrip = this.contextMenuStrip3;
            // 
            // panel1：标尺、行号和编辑框
            // 
            this.panel1.Controls.Add(this.lb1);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.lineNumbers_For_RichTextBox1);
            this.panel1.Controls.Add(this.rulerPanel1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(766, 600);
            this.rulerPanel1.Location = new Point(40, 0);
            this.rulerPanel1.Size = new Size(726, 18);
            this.rulerPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.rulerPanel1.Name = "rulerPanel1";
            this.rulerPanel1.Visible = false;
            this.lineNumbers_For_RichTextBox1.Location = new Point(0, 0);
            this.lineNumbers_For_RichTextBox1.Size = new Size(40, 600);
            this.lineNumbers_For_RichTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lineNumbers_For_RichTextBox1.BackColor = Color.WhiteSmoke;
            this.lineNumbers_For_RichTextBox1.ForeColor = Color.Gray;
            this.lineNumbers_For_RichTextBox1.Name = "lineNumbers_For_RichTextBox1";
            this.lineNumbers_For_RichTextBox1.ParentRichTextBox = this.richTextBox1;
            this.richTextBox1.Location = new Point(40, 0);
            this.richTextBox1.Size = new Size(726, 600);
            this.richTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBox1.AcceptsTab = true;
            this.richTextBox1.HideSelection = false;
            this.richTextBox1.Font = new Font("微软雅黑", 12F);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ContextMenuStrip = this.contextMenuStrip2;
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            this.richTextBox1.KeyDown += new KeyEventHandler(this.richTextBox1_KeyDown);
            this.richTextBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.richTextBox1_PreviewKeyDown);
            this.richTextBox1.MouseClick += new MouseEventHandler(this.richTextBox1_MouseClick);
            this.richTextBox1.DoubleClick += new System.EventHandler(this.richTextBox1_DoubleClick);
            this.richTextBox1.Leave += new System.EventHandler(this.richTextBox1_Leave);
            this.richTextBox1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
            // lb1：隐藏的提示列表，其Text为选中的提示词；可见的提示列表运行时以"mylb"创建
            this.lb1.Name = "lb1";
            this.lb1.Visible = false;
            // 
            // contextMenuStrip1：树视图右键菜单
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.ctxMnuDeleteNode, this.ctxMnuRenameNode, this.toolStripSeparator12, this.ctxMnuCollapseAll, this.ctxMnuExpandAll,
                this.转存TToolStripMenuItem });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.ctxMnuDeleteNode.Text = "删除";
            this.ctxMnuDeleteNode.Click += new System.EventHandler(this.ctxMnuDeleteNode_Click);
            this.ctxMnuRenameNode.Text = "重命名";
            this.ctxMnuRenameNode.Click += new System.EventHandler(this.ctxMnuRenameNode_Click);
            this.ctxMnuCollapseAll.Text = "全部折叠";
            this.ctxMnuCollapseAll.Click += new System.EventHandler(this.ctxMnuCollapseAll_Click);
            this.ctxMnuExpandAll.Text = "全部展开";
            this.ctxMnuExpandAll.Click += new System.EventHandler(this.ctxMnuExpandAll_Click);
            this.转存TToolStripMenuItem.Text = "转存(&T)";
            this.转存TToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripComboBox2 });
            this.转存TToolStripMenuItem.MouseEnter += new System.EventHandler(this.转存TToolStripMenuItem_MouseEnter);
            this.toolStripComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBox2.Name = "toolStripComboBox2";
            this.toolStripComboBox2.DropDownClosed += new System.EventHandler(this.toolStripComboBox2_DropDownClosed);
            // 
            // contextMenuStrip2：编辑框右键菜单
            // 
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
                this.ctxMnuUndo, this.ctxMnuRedo, this.toolStripSeparator13, this.ctxMnuCut, this.ctxMnuCopy, this.ctxMnuPaste,
                this.ctxMnuDelete, this.toolStripSeparator14, this.ctxMnuSelectAll, this.反搜ToolStripMenuItem1 });
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.ctxMnuUndo.Text = "撤销";
            this.ctxMnuUndo.Click += new System.EventHandler(this.ctxMnuUndo_Click);
            this.ctxMnuRedo.Text = "重做";
            this.ctxMnuRedo.Click += new System.EventHandler(this.ctxMnuRedo_Click);
            this.ctxMnuCut.Text = "剪切";
            this.ctxMnuCut.Click += new System.EventHandler(this.ctxMnuCut_Click);
            this.ctxMnuCopy.Text = "复制";
            this.ctxMnuCopy.Click += new System.EventHandler(this.ctxMnuCopy_Click);
            this.ctxMnuPaste.Text = "粘贴";
            this.ctxMnuPaste.Click += new System.EventHandler(this.ctxMnuPaste_Click);
            this.ctxMnuDelete.Text = "删除";
            this.ctxMnuDelete.Click += new System.EventHandler(this.ctxMnuDelete_Click);
            this.ctxMnuSelectAll.Text = "全选";
            this.ctxMnuSelectAll.Click += new System.EventHandler(this.ctxMnuSelectAll_Click);
            this.反搜ToolStripMenuItem1.Text = "反搜";
            this.反搜ToolStripMenuItem1.Click += new System.EventHandler(this.反搜ToolStripMenuItem1_Click);
            // 
            // contextMenuStrip3：搜索结果右键菜单
            // 
            this.contextMenuStrip3.Items.AddRange(new ToolStripItem[] {
                this.复制ToolStripMenuItem, this.全选ToolStripMenuItem, this.反搜ToolStripMenuItem, this.导出ToolStripMenuItem });
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.复制ToolStripMenuItem.Text = "复制";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click_1);
            this.全选ToolStripMenuItem.Text = "全选";
            this.全选ToolStripMenuItem.Click += new System.EventHandler(this.全选ToolStripMenuItem_Click);
            this.反搜ToolStripMenuItem.Text = "反搜";
            this.反搜ToolStripMenuItem.Click += new System.EventHandler(this.反搜ToolStripMenuItem_Click);
            this.导出ToolStripMenuItem.Text = "导出";
            this.导出ToolStripMenuItem.Click += new System.EventHandler(this.导出ToolStripMenuItem_Click);
            // 
            // timer1：自动保存
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1220, 760);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "gsedit";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmMain_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
