using System;
using System.Text;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>Contains static utility methods related to Uri class of .NET framework.</summary>
	internal class UriUtil
	{
		private UriUtil()
		{
		}

		public static bool IsHrefWithScheme(string href)
		{
			// Needs at least one char before ":/". A drive path written with a forward slash, such
			// as C:/dir, also returns true.
			return href.IndexOf(":/") > 0;
		}

		public static bool IsFilePath(string href)
		{
			return IsAbsoluteLocalFilePath(href) || IsUncPath(href);
		}

		public static bool IsAbsoluteLocalFilePath(string href)
		{
			// Needs a separator after the drive colon, so "C:" and "C:dir" return false.
			return href.Length > 2 && IsDriveLetter(href[0]) && href[1] == ':'
				&& (href[2] == '\\' || href[2] == '/');
		}

		public static bool IsUncPath(string href)
		{
			return href.StartsWith(@"\\");
		}

		private static bool IsDriveLetter(char c)
		{
			return 'a' <= c && c <= 'z' || 'A' <= c && c <= 'Z';
		}


		/// <summary>
		/// Combines base and relative hrefs together with backslash or slash.
		/// Returns relative if base is empty.
		/// </summary>
		public static string CombineHref(string basePart, string relativePart)
		{
			if (! MiscUtil.HasChars(basePart))
				return relativePart;

            string separator;
            // Any '/' in the base selects '/', otherwise '\' is used: "a/b" and "c" give "a/b/c",
            // "C:\dir\" and "x" give "C:\dir\x".
            if (basePart.IndexOf(@"/") != -1)
                separator = @"/";
            else
                separator = @"\";

			if (basePart.EndsWith(separator))
				return basePart + relativePart;
			else
				return basePart + separator + relativePart;
		}

		/// <summary>Hyperlink is in same document.</summary>
		public static bool IsSubAddressOnly(string href)
		{
			return href.StartsWith("#");
		}

		public static string EscapeHref(string href)
		{
			// Local and UNC file paths, and hrefs whose '%' signs already form recognised escapes,
			// come back unchanged.
			return IsHrefThatNeedsEscaping(href) ? EscapeHrefAnyway(href) : href;
		}

		/// <summary>
		/// Also escapes '%', so running it twice turns "%20" into "%2520".
		/// </summary>
		public static string EscapeHrefAnyway(string href)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < href.Length; i++)
			{
				char ch = href[i];
				if (IsCharThatNeedsEscaping(ch))
				{
					sb.Append(EscapeChar(ch));
				}
				else
				{
					sb.Append(ch);
				}
			}
			return sb.ToString();
		}

        /// <summary>
        /// Return href elemets which contain ASCII char like &#37,然后将其转化为相应的    
        /// 字符
        /// </summary>
		public static string UnescapeHref(string href)
		{
			if (! MiscUtil.HasChars(href))
				return href;

			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < href.Length)
			{
				char ch = href[i];
				// Needs three chars from i; a shorter tail is copied as is.
				if (ch == '%' && i + 2 < href.Length)
				{
					string s = href.Substring(i, 3);
					// Only escapes of chars in gCharsThatAreEscapedInUri are decoded: "%20"
					// becomes a space, "%41" stays as written.
					if (IsEscapedCharString(s))
					{
						sb.Append(UnescapeCharString(s));
						i += 3;
						continue;
					}
				}
				sb.Append(ch);
				i++;
			}
			return sb.ToString();
		}


		#region Private methods

		private static bool IsCharThatNeedsEscaping(char ch)
		{
			// '%' is in this set but not in gCharsNotValidInEscapedUri, since a '%' starting a
			// recognised escape may stay in an escaped href.
			return gCharsThatAreEscapedInUri.IndexOf(ch) >= 0;
		}

		private static bool IsHrefThatNeedsEscaping(string href)
		{
			if (! MiscUtil.HasChars(href))
				return false;
			else if (IsAbsoluteLocalFilePath(href) || IsUncPath(href))
				return false;
			else if (href.IndexOfAny(gCharsNotValidInEscapedUri.ToCharArray()) >= 0)
				return true;
			else
			{
				for (int i = 0; i < href.Length; i++)
				{
					if (href[i] == '%' && i + 2 < href.Length)
					{
						if (! IsEscapedCharString(href.Substring(i, 3)))
							return true;
					}
				}
				return false;
			}
		}

		private static bool IsEscapedCharString(string s)
		{
			// Recognises "%25" but not "%41", so an href containing "%41" is escaped whole and
			// that '%' becomes "%25".
			if (s.Length != 3 || s[0] != '%' || ! MiscUtil.IsHexDigit(s[1])
				|| ! MiscUtil.IsHexDigit(s[2]))
				return false;
			else if (gCharsThatAreEscapedInUri.IndexOf(UnescapeCharString(s)) < 0)
				return false;
			else
				return true;
		}

		private static char UnescapeCharString(string s)
		{
			return (char)(MiscUtil.HexCharToDigit(s[1]) * 16 + MiscUtil.HexCharToDigit(s[2]));
		}

		// This returns '%' plus 2-char hex value
		private static string EscapeChar(char ch)
		{
			// Uses only the low byte of ch; every char in the escaped set is ASCII, e.g. ' ' gives
			// "%20".
			StringBuilder sb = new StringBuilder(3);
			sb.Length = 3;
			sb[0] = '%';
			sb[1] = gHexUpperChars[(ch & 0xF0) >> 4];
			sb[2] = gHexUpperChars[ch & 0xF];
			return sb.ToString();
		}

		#endregion

		#region Constants and readonly fields

		private static readonly char[] gHexUpperChars = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
																	  'A', 'B', 'C', 'D', 'E', 'F'};

		/// <summary>All characters that are escaped in Uri, except '#' that is not needed for href.</summary>
		private const string gCharsThatAreEscapedInUri = " <>{}|^[]`\"%";

		/// <summary>
		/// Characters that are not valid in escaped Uri.
		/// If there is %-sign, it should be followed by hex-representing bytes.
		/// </summary>
		private const string gCharsNotValidInEscapedUri = " <>{}|^[]`\"";

		#endregion
	}
}
