/*
 * Draws 1-based line numbers beside a RichTextBox in the same container. Assigning
 * ParentRichTextBox hooks the box's scroll, text, selection, size, position and font events, and
 * each of these only invalidates this control. OnPaint then recomputes which lines are visible and
 * where they sit, so nothing about the lines is kept between paints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GsEditor.LineNumbers
{
    /// <summary>
    /// 为RichTextBox显示行号：画出每个可见行的行号，随滚动和编辑刷新
    /// </summary>
    public class LineNumbers_For_RichTextBox : Control
    {
        private RichTextBox parentRichTextBox;

        public LineNumbers_For_RichTextBox()
        {
            // Every scroll or keystroke triggers a full repaint, so double-buffered user painting
            // is used to avoid flicker. ResizeRedraw also repaints when this control is resized.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public RichTextBox ParentRichTextBox {
            get { return parentRichTextBox; }
            set {
                // Detach from the previous box first, so a replaced box stops triggering repaints
                // and handlers are never attached twice.
                if (parentRichTextBox != null) {
                    parentRichTextBox.VScroll -= RichTextBox_Changed;
                    parentRichTextBox.TextChanged -= RichTextBox_Changed;
                    parentRichTextBox.SelectionChanged -= RichTextBox_Changed;
                    parentRichTextBox.Resize -= RichTextBox_Changed;
                    parentRichTextBox.Move -= RichTextBox_Changed;
                    parentRichTextBox.FontChanged -= RichTextBox_Changed;
                }
                parentRichTextBox = value;
                if (parentRichTextBox != null) {
                    parentRichTextBox.VScroll += RichTextBox_Changed;
                    parentRichTextBox.TextChanged += RichTextBox_Changed;
                    parentRichTextBox.SelectionChanged += RichTextBox_Changed;
                    parentRichTextBox.Resize += RichTextBox_Changed;
                    parentRichTextBox.Move += RichTextBox_Changed;
                    parentRichTextBox.FontChanged += RichTextBox_Changed;
                }
                Invalidate();
            }
        }

        private void RichTextBox_Changed(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            if (parentRichTextBox == null || parentRichTextBox.TextLength == 0) {
                return;
            }
            // 行号与文本框中对应行的顶端对齐（两个控件在同一容器中）
            int offset = parentRichTextBox.Top - Top;
            // The character under client point (1,1) gives the first line visible at the top of
            // the box.
            int firstLine = parentRichTextBox.GetLineFromCharIndex(parentRichTextBox.GetCharIndexFromPosition(new Point(1, 1)));
            int lineCount = parentRichTextBox.Lines.Length;
            using (Brush brush = new SolidBrush(ForeColor)) {
                for (int line = firstLine; line < lineCount; line++) {
                    int charIndex = parentRichTextBox.GetFirstCharIndexFromLine(line);
                    // A negative index means the line does not exist, which ends the loop.
                    if (charIndex < 0) {
                        break;
                    }
                    int y = parentRichTextBox.GetPositionFromCharIndex(charIndex).Y + offset;
                    // Drawing stops at the first line whose top falls below this control's bottom
                    // edge.
                    if (y > Height) {
                        break;
                    }
                    string number = (line + 1).ToString();
                    SizeF size = e.Graphics.MeasureString(number, Font);
                    // Numbers are right-aligned. For example, width 40 and a 14-pixel-wide "12"
                    // give x = 40 - 14 - 2 = 24.
                    e.Graphics.DrawString(number, Font, brush, Width - size.Width - 2, y);
                }
            }
        }
    }
}
