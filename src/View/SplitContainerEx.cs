/*
 * A SplitContainer that repaints its splitter bar in the system button-face colour and, when the
 * bar is at least 4 pixels tall, draws three anti-aliased grip dots centred on it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// Provide splitter draw for splitContainer.
    /// </summary>
    internal class SplitContainerEx : SplitContainer
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // fill splitter area with ButtonFace color
            Brush brFillSplitter = new SolidBrush(SystemColors.ButtonFace);
            e.Graphics.FillRectangle(brFillSplitter, this.SplitterRectangle);
            brFillSplitter.Dispose();

            // draw dots only if the splitter is large enough
            if (this.SplitterRectangle.Height < dotHeight)
                return;

            // draw dotted grip
            SmoothingMode oldSmoothing = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Brush brFillDots = new SolidBrush(SystemColors.ButtonShadow);

            // x and y are the top-left of the middle dot. Example: a splitter at X 100, Y 0, 4
            // wide and 200 tall gives x = 2 + 100 - 2 = 100 and y = 100 + 0 - 2 = 98, so the dots
            // start at x 92, 100 and 108.
            float x = SplitterRectangle.Width / 2.0f + SplitterRectangle.X - dotWidth / 2.0f;
            float y = SplitterRectangle.Height / 2.0f + SplitterRectangle.Y - dotHeight / 2.0f;
            e.Graphics.FillEllipse(brFillDots, x - dotSpacing, y, dotWidth, dotHeight);
            e.Graphics.FillEllipse(brFillDots, x, y, dotWidth, dotHeight);
            e.Graphics.FillEllipse(brFillDots, x + dotSpacing, y, dotWidth, dotHeight);

            brFillDots.Dispose();
            // Restores the caller's smoothing so later painting is unaffected.
            e.Graphics.SmoothingMode = oldSmoothing;
        }

        const float dotWidth = 4;
        const float dotHeight = 4;
        const float dotSpacing = 8;
    }

}
