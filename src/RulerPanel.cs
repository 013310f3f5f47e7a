/*
 * Draws a horizontal ruler along the bottom edge of the panel: a tick every 5 pixels starting 5
 * pixels in, longer ticks every 25 and 50 pixels, and the tick index printed above each 50-pixel
 * tick.
 */
using System.Windows.Forms;
using System.Drawing;

namespace GsEditor
{
    /// <summary>
    /// 标尺主面板
    /// </summary>
    public class RulerPanel : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            
            int rulerHeight, rulerWidth;
            rulerHeight = this.ClientSize.Height; //标尺高度
            rulerWidth = this.ClientSize.Width; //标尺宽度
            int startMarking = 5; //刻度外边离窗口左边或顶部距离

            Font f = new Font("微软雅黑", 8, FontStyle.Regular);//文字字体
            SolidBrush b = new SolidBrush(Color.Black);//文字笔刷

            // Stopping before width minus startMarking keeps the last tick, drawn at i +
            // startMarking, inside the client area.
            for (int i = 0; i < (rulerWidth - startMarking); i += 5)
            {//5为刻度间距
                Pen m = new Pen(Color.Black);
                
                int markHeight = startMarking;//刻度的长度分表为10,5,8三种
                // di counts ticks: i = 250 gives di = 50, a 10-pixel tick at x = 255 labelled
                // "50"; i = 25 gives di = 5, an 8-pixel tick.
                int di = i / 5;
                if (di % 10 == 0)
                {//每10画10长度
                    markHeight = 10;
                    g.DrawString(di.ToString(), f, b, i - 2, rulerHeight - 20);
                }
                else if (di % 5 == 0)
                {//每5刻画8长度
                    markHeight = 8;
                }

                //开始画刻度
                m.Width = 1.0F;//刻度线宽度
                // Each tick starts at the bottom edge and rises by markHeight.
                g.DrawLine(m, i + startMarking, rulerHeight, i + startMarking, rulerHeight - markHeight);
                m.Dispose();
            }
            f.Dispose();
            b.Dispose();

            g.Flush();
            base.OnPaint(e);
        }
    }
}
