/*
 * Prints key/value records through a rich text box. Print turns the records into simple markup,
 * converts it to RTF, loads it into the box, shows the print dialog and starts printing. The
 * PrintDocument events then page through the box's text, with charIndex carrying the position from
 * one page to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
	internal class KeyValuePrinter
	{
		#region Fields

		private PrintDialog printDialog;
		private PrintDocument printDocument;
		private RichTextBoxPrintCtrl richTextCompletion;
		private int charIndex = 0;

		#endregion

		#region Constructor

		public KeyValuePrinter(string documentName,
							   RichTextBoxPrintCtrl richTextCompletion)
		{
			this.richTextCompletion = richTextCompletion;

			printDocument = new PrintDocument();
			printDocument.DocumentName = documentName;
			printDocument.BeginPrint += OnBeginPrint;
			printDocument.PrintPage += OnPrintPage;

			printDialog = new PrintDialog();
			printDialog.Document = printDocument;
			printDialog.UseEXDialog = true;
		}

		#endregion

		#region Methods

		public void Print(List<OrderedDictionary> records,
						  string header)
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(header);
			builder.Append("<br><br>");

			foreach (OrderedDictionary dict in records)
			{
				IDictionaryEnumerator enumerator = dict.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// Each entry of each record becomes one line formatted by PrintKeyValueFormat,
					// and a blank line follows the header and each record.
					builder.Append(String.Format(Strings.PrintKeyValueFormat, enumerator.Key, enumerator.Value));
					builder.Append("<br>");
				}
				builder.Append("<br>");
			}

			// RTF uses \ as the escape character, so literal backslashes and
			// braces have to be escaped with backslashes.

			string inputText = builder.ToString().Replace("\\", "\\\\")
												 .Replace("{", "\\{")
												 .Replace("}", "\\}")
												 // Escape and make HTML newlines into RTF ones.
												 // (\par: Mono's reader takes a backslash-newline for a control word.)
												 .Replace("<br>", "\\par\n")
												 // Translate bold tags into RTF bold control words.
												 .Replace("<b>", "\\b ")
												 .Replace("</b>", "\\b0 ");
			// Translate Unicode characters into their RTF equivalents so they'll appear correct on the printout.

			StringBuilder escapedTextBuilder = new StringBuilder();
			foreach (Char c in inputText)
			{
				uint charValue = Convert.ToUInt32(c);
				if (charValue <= 0xFF)
				{
					escapedTextBuilder.Append(c);
					continue;
				}

				try
				{
					short wideCharValue;
					if (charValue <= Int16.MaxValue)
					{
						wideCharValue = (short) charValue;
					}
					else
					{
						wideCharValue = (short) (charValue - 65536);
					}

					string escapedChar = String.Format("\\u{0}?", wideCharValue);

					escapedTextBuilder.Append(escapedChar);
				}
				catch
				{
					// Fall back to a question mark.
					escapedTextBuilder.Append("?");
				}
			}

			string escapedText = escapedTextBuilder.ToString();

            // The \ansi header and outer braces make the escaped text a complete RTF document.
            richTextCompletion.Rtf = "{\\rtf1\\ansi " + escapedText + "}";

			try
			{
				printDialog.Document = printDocument;
				if (printDialog.ShowDialog() == DialogResult.OK)
				{
					printDocument.Print();
				}
			}
			catch (Exception e)
			{
				// Printing failures are only traced, not rethrown, so the caller sees no error.
				Tracer.TraceVerbose("[FTAManager] Exception while printing: {0}", e.Message);
			}
		}

		private void OnBeginPrint(Object sender, PrintEventArgs e)
		{
			// Resetting here makes each print job start at the first character, even after an
			// earlier job.
			charIndex = 0;
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			charIndex = richTextCompletion.Print(charIndex,
												 richTextCompletion.TextLength,
												 e);
			// While the index returned by Print is below TextLength, another page is requested,
			// and the next call starts from that index.
			if (charIndex < richTextCompletion.TextLength)
			{
				e.HasMorePages = true;
			}
			else
			{
				e.HasMorePages = false;
			}
		}
		#endregion
	}
}
