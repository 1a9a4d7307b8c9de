/*
 * Keeps a word-wrapped label exactly as tall as its text: every change of text, font or size
 * re-measures the text at the current client width with unlimited height, then sets Height to the
 * measured height plus 5 pixels.
 */
using System.Drawing;
using System.Windows.Forms;


namespace TorvaZa.SolviTo.FTAManager.View
{
	public class GrowableLabel : Label
	{
		/// <summary>
		/// Guards against re-entry, since setting Height raises OnSizeChanged, which calls
		/// UpdateHeight again.
		/// </summary>
		private bool isUpdatingHeight;

		public GrowableLabel()
		{
			AutoSize = false;
		}

		private void UpdateHeight()
		{
		    if (isUpdatingHeight)
				return;
			try
			{
				isUpdatingHeight = true;
				Size sz = ClientRectangle.Size;
				sz.Height = int.MaxValue;
				TextFormatFlags flags = TextFormatFlags.TextBoxControl |
										TextFormatFlags.WordBreak;
				Size preferredSize = TextRenderer.MeasureText(Text, Font,
															  sz, flags);
				Height = preferredSize.Height + 5;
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
