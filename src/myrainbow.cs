/*
 * Manages two stores through one rainbowservice: numbered RGB colours in the left list and rainbow
 * sequences grouped by category in the right tree. On load it creates missing data files, then
 * fills both views. Picking a colour row copies its number and colour into the number box and
 * swatch, which save and update read. Picking a sequence loads its rich text into the editor and
 * keeps its id in richTextBox1.Tag, which add and save require. After each change the affected
 * view is rebuilt from the service instead of being edited in place.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace GsEditor
{
	/// <summary>
	/// 我的彩虹色：左边是Data\rgb中已定义的颜色，右边是Data\rainbow中按类别保存的彩虹序列
	/// </summary>
	public class myrainbow : Form
	{
		/// <summary>
		/// Every handler goes through this one service instance.
		/// </summary>
		rainbowservice rs = new rainbowservice();
		/// <summary>
		/// The ORDER BY keeps the list sorted by number after every reload.
		/// </summary>
		const string rgbsql = "SELECT 序号,R,G,B,Argb FROM rgb ORDER BY 序号";
		GroupBox groupBox1;
		ListView listView1;
		Label label1;
		NumericUpDown numericUpDown1;
		Panel panel1;
		Button btncolor;
		Button btnrgbsave;
		Button btnrgbupdate;
		Button btnrgbdel;
		GroupBox groupBox2;
		TreeView treeView1;
		RichTextBox richTextBox1;
		Button btnnew;
		Button btnadd;
		Button btnsave;
		Button btnrename;
		Button btnmove;
		Button btndel;

		/// <summary>
		/// Builds a 75x23 button at (x, y), hooks its click handler and adds it to parent, so each
		/// call yields a placed, live button.
		/// </summary>
		Button NewButton(Control parent, string name, string text, int x, int y, EventHandler click)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.Location = new Point(x, y);
			button.Size = new Size(75, 23);
			button.UseVisualStyleBackColor = true;
			button.Click += click;
			parent.Controls.Add(button);
			return button;
		}

		private void InitializeComponent()
		{
			groupBox1 = new GroupBox();
			listView1 = new ListView();
			label1 = new Label();
			numericUpDown1 = new NumericUpDown();
			panel1 = new Panel();
			groupBox2 = new GroupBox();
			treeView1 = new TreeView();
			richTextBox1 = new RichTextBox();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Location = new Point(12, 12);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(300, 536);
			groupBox1.Text = "已定义颜色";
			// 
			// listView1
			// 
			listView1.Location = new Point(6, 20);
			listView1.Name = "listView1";
			listView1.Size = new Size(288, 400);
			listView1.View = View.Details;
			listView1.FullRowSelect = true;
			listView1.HideSelection = false;
			listView1.MultiSelect = false;
			listView1.Columns.Add("序号", 60);
			listView1.Columns.Add("R", 60);
			listView1.Columns.Add("G", 60);
			listView1.Columns.Add("B", 60);
			listView1.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(6, 434);
			label1.Name = "label1";
			label1.Text = "序号：";
			// 
			// numericUpDown1
			// 
			numericUpDown1.Location = new Point(50, 430);
			numericUpDown1.Name = "numericUpDown1";
			numericUpDown1.Size = new Size(80, 21);
			// Numbers below 20 are GrADS's built-in colours.
			numericUpDown1.Minimum = 20;
			numericUpDown1.Maximum = 9999;
			numericUpDown1.Value = 20;
			// 
			// panel1
			// 
			panel1.BackColor = Color.White;
			panel1.BorderStyle = BorderStyle.FixedSingle;
			panel1.Location = new Point(140, 429);
			panel1.Name = "panel1";
			panel1.Size = new Size(40, 23);
			groupBox1.Controls.Add(listView1);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(numericUpDown1);
			groupBox1.Controls.Add(panel1);
			btncolor = NewButton(groupBox1, "btncolor", "选择颜色", 190, 429, btncolor_Click);
			btnrgbsave = NewButton(groupBox1, "btnrgbsave", "保存", 6, 470, btnrgbsave_Click);
			btnrgbupdate = NewButton(groupBox1, "btnrgbupdate", "修改", 98, 470, btnrgbupdate_Click);
			btnrgbdel = NewButton(groupBox1, "btnrgbdel", "删除", 190, 470, btnrgbdel_Click);
			// 
			// groupBox2
			// 
			groupBox2.Location = new Point(320, 12);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(488, 536);
			groupBox2.Text = "彩虹序列";
			// 
			// treeView1
			// 
			treeView1.HideSelection = false;
			treeView1.Location = new Point(6, 20);
			treeView1.Name = "treeView1";
			treeView1.Size = new Size(150, 470);
			treeView1.AfterSelect += new TreeViewEventHandler(treeView1_AfterSelect);
			// 
			// richTextBox1
			// 
			richTextBox1.Location = new Point(162, 20);
			richTextBox1.Name = "richTextBox1";
			richTextBox1.Size = new Size(320, 470);
			groupBox2.Controls.Add(treeView1);
			groupBox2.Controls.Add(richTextBox1);
			btnnew = NewButton(groupBox2, "btnnew", "新建", 6, 500, btnnew_Click);
			btnadd = NewButton(groupBox2, "btnadd", "添加", 86, 500, btnadd_Click);
			btnsave = NewButton(groupBox2, "btnsave", "保存", 166, 500, btnsave_Click);
			btnrename = NewButton(groupBox2, "btnrename", "重命名", 246, 500, btnrename_Click);
			btnmove = NewButton(groupBox2, "btnmove", "移动", 326, 500, btnmove_Click);
			btndel = NewButton(groupBox2, "btndel", "删除", 406, 500, btndel_Click);
			// 
			// myrainbow
			// 
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(820, 560);
			this.Controls.Add(groupBox1);
			this.Controls.Add(groupBox2);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			this.Name = "myrainbow";
			this.Text = "我的彩虹色";
			Load += new EventHandler(myrainbow_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public myrainbow()
		{
			InitializeComponent();
		}

		void myrainbow_Load(object sender, EventArgs e)
		{
			// newrgbtable/newrainbowtable create the table too, so they run only for a missing file.
			if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\rgb"))
			{
				rs.newrgbtable();
			}
			if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Data\\rainbow"))
			{
				rs.newrainbowtable();
			}
			LoadRgb();
			LoadTree();
		}

		#region 已定义颜色
		/// <summary>
		/// Rebuilds the whole list from the rgb table; each row is painted in its stored Argb
		/// colour.
		/// </summary>
		void LoadRgb()
		{
			listView1.Items.Clear();
			foreach (DataRow row in rs.getrgb(rgbsql).Tables["rgb"].Rows)
			{
				ListViewItem item = new ListViewItem(row["序号"].ToString());
				item.SubItems.Add(row["R"].ToString());
				item.SubItems.Add(row["G"].ToString());
				item.SubItems.Add(row["B"].ToString());
				item.BackColor = Color.FromArgb(Convert.ToInt32(row["Argb"]));
				// Picks readable text by weighted brightness with integer division, e.g. pure red
				// (255,0,0) gives 76245/1000 = 76, below 128, so white; yellow (255,255,0) gives
				// 225, so black.
				item.ForeColor = (item.BackColor.R * 299 + item.BackColor.G * 587 + item.BackColor.B * 114) / 1000 < 128 ? Color.White : Color.Black;
				listView1.Items.Add(item);
			}
		}

		void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0) return;
			// Copies the row into the editing fields, so 保存 and 修改 start from this row's number
			// and colour.
			numericUpDown1.Value = Convert.ToInt32(listView1.SelectedItems[0].Text);
			panel1.BackColor = listView1.SelectedItems[0].BackColor;
		}

		void btncolor_Click(object sender, EventArgs e)
		{
			// The dialog opens on the swatch colour; cancelling leaves the swatch unchanged.
			ColorDialog cd = new ColorDialog();
			cd.Color = panel1.BackColor;
			if (cd.ShowDialog() == DialogResult.OK)
			{
				panel1.BackColor = cd.Color;
			}
		}

		void btnrgbsave_Click(object sender, EventArgs e)
		{
			// addtorgb tells the user itself why a number is refused.
			if (rs.addtorgb((int)numericUpDown1.Value, panel1.BackColor))
			{
				LoadRgb();
			}
		}

		void btnrgbupdate_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0) return;
			// The row's current number is the key, while the number box may hold a new one, so one
			// update can renumber and recolour together.
			int oldnum = Convert.ToInt32(listView1.SelectedItems[0].Text);
			if (rs.updatergb((int)numericUpDown1.Value, oldnum, panel1.BackColor))
			{
				LoadRgb();
			}
		}

		void btnrgbdel_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0) return;
			// Deletes by the selected row's number, not by the number box.
			rs.delrgb(Convert.ToInt32(listView1.SelectedItems[0].Text));
			LoadRgb();
		}
		#endregion

		#region 彩虹序列
		/// <summary>
		/// Category nodes are keyed by their name and sequence nodes by their title, with the
		/// sequence id in Tag; btnnew_Click finds the new node through these keys.
		/// </summary>
		void LoadTree()
		{
			treeView1.Nodes.Clear();
			foreach (string cate in rs.GetCategories())
			{
				TreeNode parentNode = treeView1.Nodes.Add(cate, cate);
				foreach (Article article in rs.GetArticles(cate))
				{
					parentNode.Nodes.Add(article.Title, article.Title).Tag = article.Id;
				}
			}
			treeView1.ExpandAll();
		}

		// The open sequence stays in richTextBox1 (its id in Tag) until another sequence is chosen.
		void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Category nodes carry no Tag, so only sequence nodes load content.
			if (e.Node.Parent == null) return;
			richTextBox1.Tag = e.Node.Tag;
			Article article = rs.GetArticle((int)e.Node.Tag);
			richTextBox1.LoadFile(new MemoryStream(article.Content), RichTextBoxStreamType.RichText);
		}

		void btnnew_Click(object sender, EventArgs e)
		{
			TreeNode node = treeView1.SelectedNode;
			// Suggests the selected node's category, or the node's own name when a category is
			// selected.
			string category = Interaction.InputBox("类别：", "新建彩虹序列", node == null ? "" : (node.Parent ?? node).Text).Trim();
			if (category == "") return;
			string title = Interaction.InputBox("标题：", "新建彩虹序列", "").Trim();
			if (title == "") return;
			if (rs.IsArticleExist(category, title))
			{
				MessageBox.Show("该类别下已有同名的彩虹序列！", "我的彩虹色");
				return;
			}
			richTextBox1.Clear();
			rs.addtorainbow(category, title, richTextBox1);
			LoadTree();
			// Selecting the new node raises AfterSelect, which loads it and sets richTextBox1.Tag,
			// so it becomes the open sequence.
			Article last = rs.GetLastArticle();
			treeView1.SelectedNode = treeView1.Nodes[last.Category].Nodes[last.Title];
		}

		void btnadd_Click(object sender, EventArgs e)
		{
			// Needs an open sequence to write into and a colour row to write.
			if (richTextBox1.Tag == null || listView1.SelectedItems.Count == 0) return;
			ListViewItem item = listView1.SelectedItems[0];
			// E.g. row 20 with 255, 0, 0 gives "set rgb 20 255 0 0".
			string line = "set rgb " + item.Text + " " + item.SubItems[1].Text + " " + item.SubItems[2].Text + " " + item.SubItems[3].Text + "\n";
			// Keeps each command on its own line when the text does not end in a newline.
			if (richTextBox1.TextLength > 0 && !richTextBox1.Text.EndsWith("\n")) line = "\n" + line;
			// Moves the caret to the end and sets the colour before inserting, so the new line is
			// drawn in the row's colour.
			richTextBox1.Select(richTextBox1.TextLength, 0);
			richTextBox1.SelectionColor = item.BackColor;
			richTextBox1.SelectedText = line;
		}

		void btnsave_Click(object sender, EventArgs e)
		{
			if (richTextBox1.Tag == null) return;
			rs.Updaterainbowtext(richTextBox1);
		}

		void btnrename_Click(object sender, EventArgs e)
		{
			TreeNode node = treeView1.SelectedNode;
			if (node == null) return;
			string newname = Interaction.InputBox("新名称：", "重命名", node.Text).Trim();
			// An empty or unchanged name does nothing.
			if (newname == "" || newname == node.Text) return;
			if (node.Parent == null)
			{
				// Categories compare without case, as the rainbow table does; renaming onto another one would merge them.
				if (!newname.Equals(node.Text, StringComparison.OrdinalIgnoreCase) && treeView1.Nodes.ContainsKey(newname))
				{
					MessageBox.Show("已有同名的类别！", "我的彩虹色");
					return;
				}
				rs.UpdaterainbowCategory(node.Text, newname);
			}
			else
			{
				// A sequence is found by its category and title, so two of one name can't share a category.
				if (rs.IsArticleExist(node.Parent.Text, newname))
				{
					MessageBox.Show("该类别下已有同名的彩虹序列！", "我的彩虹色");
					return;
				}
				rs.UpdaterainbowTitle(node.Parent.Text, node.Text, newname);
			}
			LoadTree();
		}

		void btnmove_Click(object sender, EventArgs e)
		{
			TreeNode node = treeView1.SelectedNode;
			// Only sequences move; category nodes are skipped.
			if (node == null || node.Parent == null) return;
			string category = Interaction.InputBox("移到类别：", "移动彩虹序列", node.Parent.Text).Trim();
			if (category == "" || category == node.Parent.Text) return;
			if (rs.IsArticleExist(category, node.Text))
			{
				MessageBox.Show("该类别下已有同名的彩虹序列！", "我的彩虹色");
				return;
			}
			rs.updatasinglerainbow(node.Parent.Text, category, node.Text);
			LoadTree();
		}

		void btndel_Click(object sender, EventArgs e)
		{
			TreeNode node = treeView1.SelectedNode;
			if (node == null) return;
			// Records whether the deleted item is the one shown in the editor.
			bool open;
			if (node.Parent == null)
			{
				if (MessageBox.Show("删除类别“" + node.Text + "”及其中所有彩虹序列？", "我的彩虹色", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
				// For a category, checks whether any of its sequences is the open one.
				open = node.Nodes.Cast<TreeNode>().Any(n => n.Tag.Equals(richTextBox1.Tag));
				rs.delrainbowcategory(node.Text);
			}
			else
			{
				open = node.Tag.Equals(richTextBox1.Tag);
				rs.Delrainbowid((int)node.Tag);
			}
			if (open)
			{
				// Clears the id as well as the text so later add and save have no deleted sequence
				// to target.
				richTextBox1.Tag = null;
				richTextBox1.Clear();
			}
			LoadTree();
		}
		#endregion
	}
}
