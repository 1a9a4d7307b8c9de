/*
 * Supplies static KeyPress handlers that limit what can be typed into a control. Each one lets
 * control characters through, then rejects other keys by setting Handled, and the numeric filters
 * rewrite the key before testing it. A handler takes effect once it is subscribed to a control's
 * KeyPress event.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
	internal static class KeyFilter
	{
		public static void FilePath(Object sender, KeyPressEventArgs e)
		{
			// Codes below 27, such as backspace (8) or Ctrl+V (22), pass unchanged so editing keys
			// keep working.
			if (e.KeyChar < 27)
			{
				return;
			}

			foreach (char c in Path.GetInvalidPathChars())
			{
				if (c == e.KeyChar)
				{
					e.Handled = true;
				}
			}

			// Wildcards are rejected in addition to the invalid path characters.
			if (('*' == e.KeyChar) ||
				('?' == e.KeyChar))
			{
				e.Handled = true;
			}
		}

		public static void FileName(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < 27)
			{
				return;
			}

			foreach (char c in Path.GetInvalidFileNameChars())
			{
				if (c == e.KeyChar)
				{
					e.Handled = true;
				}
			}
		}

		private static bool IsHexDigit(char c)
		{
			if (char.IsDigit(c))
			{
				return true;
			}

			if ((c >= 'A') && (c <= 'F'))
			{
				return true;
			}

			if ((c >= 'a') && (c <= 'f'))
			{
				return true;
			}

			return false;
		}

		public static void HexadecimalDigits(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < 27)
			{
				return;
			}

			// Lower-case input is turned upper-case and a letter O into zero, so typing 'a' enters
			// 'A' and 'o' enters '0'.
			string tmp = e.KeyChar.ToString().ToUpper();
			e.KeyChar = tmp[0];

			if ('O' == e.KeyChar)
			{
				e.KeyChar = '0';
			}

			if (!IsHexDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		public static void NumericDigits(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < 27)
			{
				return;
			}

			string tmp = e.KeyChar.ToString().ToUpper();
			e.KeyChar = tmp[0];

			if ('O' == e.KeyChar)
			{
				e.KeyChar = '0';
			}

			if (!char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}
		
		public static void NumericFloatDigits(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < 27)
			{
				return;
			}

			string tmp = e.KeyChar.ToString().ToUpper();
			e.KeyChar = tmp[0];

			if ('O' == e.KeyChar)
			{
				e.KeyChar = '0';
			}

			if ((!char.IsDigit(e.KeyChar)) && (e.KeyChar != '.'))
			{
				e.Handled = true;
			}
		}

		public static void ASCIIAlphaNumeric(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < 27)
			{
				return;
			}

			if (!char.IsDigit(e.KeyChar))
			{
				if ((e.KeyChar < 'a') || (e.KeyChar > 'z'))
				{
					if ((e.KeyChar < 'A') || (e.KeyChar > 'Z'))
					{
						e.Handled = true;
					}
				}
			}
		}

		public static void ASCII(Object sender, KeyPressEventArgs e)
		{
			// This filter has no separate control-character check: every code below 128, control
			// codes included, passes, and anything above is rejected.
			if (e.KeyChar < 128)
			{
				return;
			}

			e.Handled = true;
		}

		public static void FeatureName(Object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < 27)
			{
				return;
			}

			if ((!char.IsLetterOrDigit(e.KeyChar)) && // letters and digits
				(e.KeyChar != '.') && // Period
				(e.KeyChar != '_')) // underscore
			{
				e.Handled = true;
			}
		}
	}
}
