using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// A rich text box that can print its text, page by page.
    /// </summary>
    public class RichTextBoxPrintCtrl : RichTextBox
    {
        /// <summary>
        /// Draws the text from charFrom towards charTo into the page's margins, as much as fits,
        /// word-wrapped.
        /// </summary>
        /// <returns>The index of the first character not printed, where the next page starts</returns>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            charFrom = Math.Max(0, charFrom);
            charTo = Math.Min(charTo, TextLength);
            if (charFrom >= charTo)
            {
                return charTo;
            }

            string text = Text.Substring(charFrom, charTo - charFrom);
            RectangleF bounds = e.MarginBounds;
            using (StringFormat format = new StringFormat(StringFormatFlags.LineLimit))
            {
                int charsFitted;
                int linesFilled;
                e.Graphics.MeasureString(text, Font, bounds.Size, format, out charsFitted, out linesFilled);
                if (charsFitted <= 0)
                {
                    // Nothing fits the page: give up rather than print empty pages forever.
                    return charTo;
                }

                e.Graphics.DrawString(text.Substring(0, charsFitted), Font, Brushes.Black, bounds, format);
                return charFrom + charsFitted;
            }
        }
    }
}
