using System;
using System.Text;

	/// <summary>
	/// Utility class for working with file paths, IRIs and URIs.
	/// </summary>
	internal sealed class PathUtility
	{
		private PathUtility()
		{
		}

		private static readonly char[] HexChars = new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

		private static readonly char[] DisallowedChars = new char[] {' ', '<', '>', '{', '}', '|', '^', '[', ']', '`', '"'};

		private static readonly char[] SlashChars = new char[] {'/', '\\'};

		/// <summary>
		/// Returns file joined to relativeTo, unless file is already rooted.
		/// </summary>
		public static string ResolvePath(string relativeTo, string file)
		{
			// Rooted paths are returned unchanged; relative ones are joined to the base.
			if (!IsRooted(file))
			{
				return JoinWithSeparator(relativeTo, file);
			}
			return file;
		}

		/// <summary>
		/// Unescapes file and returns it joined to relativeTo, unless it is already rooted.
		/// </summary>
		public static string ResolveEscapedPath(string relativeTo, string file)
		{
			// Unescaping happens before the rooted test, so an escaped drive or share prefix still
			// counts as rooted.
			file = UnescapeAll(file);
			if (!IsRooted(file))
			{
				return JoinWithSeparator(relativeTo, file);
			}
			return file;
		}

		/// <summary>
		/// Returns the URI without its fragment component.
		/// </summary>
		public static string StripFragment(string file)
		{
			int i = file.IndexOf('#');
			if (i < 0)
			{
				return file;
			}
			return file.Substring(0, i);
		}

		/// <summary>
		/// Returns fragment component of the URI
		/// </summary>
		public static string GetFragment(string file)
		{
			int i = file.IndexOf('#');
			if (i < 0)
			{
				return string.Empty;
			}
			return file.Substring(i + 1);
		}

		/// <summary>
		/// Appends file to directory, separated by the segment separator, if file has content.
		/// </summary>
		public static string AppendSegment(string directory, string file)
		{
			if (directory == null)
			{
				directory = string.Empty;
			}
			if (DataConversionHelper.HasContent(file))
			{
				return directory + StringTable.GetString2(-231446444) + file;
			}
			else
			{
				return directory;
			}
		}

		/// <summary>
		/// Checks if a file is rooted: it has a colon after its first character,
		/// or it is an absolute drive path or a network share path.
		/// </summary>
		public static bool IsRooted(string file)
		{
			return HasDriveSpecifier(file) || IsDriveRooted(file) || IsUncRooted(file);
		}

		/// <summary>
		/// Checks if a file contains a colon after its first character
		/// </summary>
		public static bool HasDriveSpecifier(string file)
		{
			// Index above 1 skips a colon at position 1, so "C:x" is not matched here but by the
			// drive test; a colon at index 0 never counts.
			return file.IndexOf(':') > 1;
		}

		/// <returns> true if a file is an absolute Windows drive path or an
		/// absolute Windows network share path </returns>
		public static bool IsFullyQualified(string file)
		{
			return IsDriveRooted(file) || IsUncRooted(file);
		}

		/// <summary>
		/// Checks if a file is an absolute Windows drive path
		/// </summary>
		public static bool IsDriveRooted(string file)
		{
			// Needs a letter, colon and slash: "C:\a" is drive-rooted, "C:" and "C:a" are not.
			return file.Length > 2 && IsAsciiLetter(file[0]) && file[1] == ':' && (file[2] == '\\' || file[2] == '/');
		}

		/// <summary>
		/// Checks if a file is an absolute Windows network share path
		/// </summary>
		public static bool IsUncRooted(string file)
		{
			return file.StartsWith(StringTable.GetString2(-231349104));
		}

		public static bool HasSchemePrefix(string file)
		{
			return file.StartsWith(StringTable.GetString2(-231349399));
		}

		private static bool IsAsciiLetter(char c)
		{
			return c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z';
		}

		/// <summary>
		/// Returns ancestor/fragment (ancestor and fragment must be valid unprotected
		/// strings).
		/// </summary>
		public static string JoinWithSeparator(string ancestor, string fragment)
		{
			if (!DataConversionHelper.HasContent(ancestor))
			{
				return fragment;
			}
			string pathSeperator;
			// The separator already used by the base path is reused, so joined paths stay
			// consistent.
			if (ancestor.IndexOf(StringTable.GetString2(-231469155)) != -1)
			{
				pathSeperator = StringTable.GetString2(-231469155);
			}
			else
			{
				pathSeperator = StringTable.GetString2(-231419428);
			}
			// Avoids a doubled separator when the base already ends with one.
			if (ancestor.EndsWith(pathSeperator))
			{
				return ancestor + fragment;
			}
			else
			{
				return ancestor + pathSeperator + fragment;
			}
		}

		/// <summary>
		/// Returns the path component of the URI file, i.e.: everything before the
		/// last slash (a leading slash is kept).
		/// </summary>
		public static string GetDirectory(string file)
		{
			int i = file.LastIndexOfAny(SlashChars);
			if (i >= 0)
			{
				// Max keeps a lone leading slash: "/a" gives "/" instead of an empty string.
				return file.Substring(0, System.Math.Max(i, 1)); // include leading '/' or '\'
			}
			else
			{
				return StringTable.GetString2(-231416409);
			}
		}

		/// <summary>
		/// Whether this path includes a file-type extension.
		/// </summary>
		public static bool IsFilePath(string path)
		{
			int i = path.LastIndexOf('.');
			int p = path.LastIndexOfAny(SlashChars);
			int j = path.IndexOf(StringTable.GetString2(-231470677));
			// A dot after the last slash counts as an extension; the extra test on the
			// two-character marker keeps a dot in a host part from counting when that marker ends
			// two characters before the last slash.
			return (i > p) && ((j < 0) || (!((j + 2) == p)));
		}

		/// <summary>
		/// Checks whether the value starts with the segment separator.
		/// </summary>
		public static bool StartsWithSeparator(string valueString)
		{
			return valueString.StartsWith(StringTable.GetString2(-231446444));
		}

		/// <returns> the file with its disallowed characters escaped, if it needs escaping </returns>
		public static string EscapeIfNeeded(string file)
		{
			if (!NeedsEscaping(file))
			{
				return file;
			}
			return EscapeAll(file);
		}

		public static string EscapeAll(string file)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < file.Length; i++)
			{
				char c = file[i];
				if (IsDisallowedChar(c))
				{
					sb.Append(EscapeChar(c));
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Replaces valid percent-escapes with the characters they stand for.
		/// </summary>
		public static string UnescapeAll(string file)
		{
			if (!DataConversionHelper.HasContent(file))
			{
				return file;
			}
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < file.Length)
			{
				char c = file[i];
				if (c == '%' && i + 2 < file.Length)
				{
					// The bound check above guarantees three characters here; a trailing "%" or
					// "%4" is copied as is.
					string escaped = file.Substring(i, 3); // e.g.: "%41"
					if (IsEscapeSequence(escaped))
					{
						// Decodes one byte per escape to a char, so "%41" becomes 'A'; multi-byte
						// sequences are not combined.
						sb.Append(DecodeEscape(escaped));
						i += 3;
						continue;
					}
				}
				sb.Append(c);
				i++;
			}
			return sb.ToString();
		}

		private static bool IsDisallowedChar(char c)
		{
			return StringTable.GetString2(-231349380).IndexOf(c) >= 0;
		}

		private static bool NeedsEscaping(string file)
		{
			if (!DataConversionHelper.HasContent(file))
			{
				return false;
			}
			// Drive and share paths are never escaped, even when they contain spaces.
			if (IsDriveRooted(file) || IsUncRooted(file))
			{ // Don't escape absolute paths
				return false;
			}
			if (file.IndexOfAny(DisallowedChars) >= 0)
			{
				return true;
			}
			for (int i = 0; i < file.Length; i++)
			{
				// A stray percent not starting a valid escape forces escaping of the whole string.
				if (file[i] == '%' && (i + 2 < file.Length) && !IsEscapeSequence(file.Substring(i, 3)))
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsEscapeSequence(string escaped)
		{
			return escaped.Length == 3 && escaped[0] == '%' && DataConversionHelper.IsHexDigit(escaped[1]) && DataConversionHelper.IsHexDigit(escaped[2]);
		}

		private static char DecodeEscape(string escaped)
		{
			// Two hex digits give 0 to 255, e.g. "%7E" gives 7*16+14 = 126.
			return (char)(DataConversionHelper.HexDigitValue(escaped[1]) * 16 + DataConversionHelper.HexDigitValue(escaped[2]));
		}

		/// <summary>
		/// Replaces the protected delimiter sequences of a formula string.
		/// </summary>
		public static string NormalizeDelimiters(string formula)
		{
			if (formula == null)
			{
				return string.Empty;
			}
			formula = formula.Replace(StringTable.GetString2(-231438978), StringTable.GetString2(-231418275));
			formula = formula.Replace(StringTable.GetString2(-231431409), StringTable.GetString2(-231431348));
			formula = formula.Replace(StringTable.GetString2(-231431422), StringTable.GetString2(-231431333));
			return formula;
		}

		private static string EscapeChar(char c)
		{
			StringBuilder sb = new StringBuilder(3);
			sb.Length = 3;
			sb[0] = '%';
			// Only the low byte is encoded, so characters above 255 lose their high bits.
			sb[1] = HexChars[(c & 0xF0) >> 4];
			sb[2] = HexChars[c & 0x0F];
			return sb.ToString();
		}
	}
