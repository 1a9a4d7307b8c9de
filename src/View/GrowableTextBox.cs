/*
 * Fits a text box's height to its text the same way: a change of text, font or size re-measures
 * the wrapped text at the current client width, then sets Height to the text height plus the top
 * and bottom margins plus 4 pixels.
 */
using System.Drawing;
using System.Windows.Forms;


namespace TorvaZa.SolviTo.FTAManager.View
{
	public class GrowableTextBox : TextBox
	{
		private bool isUpdatingHeight;

		public GrowableTextBox()
		{
			AutoSize = false;
		}

		private void UpdateHeight()
		{
		    if (isUpdatingHeight)
				return;
			try
			{
				// Set before Height changes, because the resulting OnSizeChanged calls back in and
				// would otherwise re-measure recursively.
				isUpdatingHeight = true;
				Size sz = ClientRectangle.Size;
				sz.Height = int.MaxValue;
				TextFormatFlags flags = TextFormatFlags.TextBoxControl |
										TextFormatFlags.WordBreak;
				Size preferredSize = TextRenderer.MeasureText(Text, Font,
															  sz, flags);
				Height = preferredSize.Height + Margin.Top + Margin.Bottom + 4; // 4 is just seems to be a good fudge factor
			}
			finally
			{
				isUpdatingHeight = false;
			}
		}
		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			UpdateHeight();
		}

		protected override void OnFontChanged(System.EventArgs e)
		{
			base.OnFontChanged(e);
			UpdateHeight();
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateHeight();
		}
	}
}
