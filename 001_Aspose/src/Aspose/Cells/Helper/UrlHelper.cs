using System;
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Helper
{

	class UrlHelper
	{
		internal static bool IsHRef(string picPath)
		{
			return picPath.StartsWith("http://") || picPath.StartsWith("https://") || picPath.StartsWith("file://") || picPath.StartsWith("ftp://");
		}

		internal static bool IsHRef0(string picPath)
		{
			return picPath.StartsWith("http:") || picPath.StartsWith("https:") || picPath.StartsWith("file:") || picPath.StartsWith("ftp:");
		}

		internal static string ToRelTarget(string str)
		{
			str = UrlHelper.UrlEncode(str);
			if (str.Length > 1 && str[1] == ':')
			{
				str = "file:///" + str;
			}
			return str;
		}

		internal static string FromRelTarget(string target)
		{
			target = UrlHelper.UrlDecode(target);
			if (target != null && target.StartsWith("file:///"))
			{
				target = target.Substring("file:///".Length);
			}
			return target;
		}

		internal static string FromRelHyperlinkTarget(string target)
		{
			if (target != null && target.StartsWith("file:///"))
			{
				target = target.Substring("file:///".Length);
			}
			return target;
		}

		internal static string UrlEncode(string str)
		{
			var sb = new StringBuilder(str.Length);
			var chars = str.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				switch (chars[i])
				{
					case '[':
						// Characters preceded by '.' or by two backslashes are left as they are.
						// The i >= 2 check means a character at index 0 or 1 is always escaped,
						// even right after a '.'.
						if (i >= 2 && (chars[i - 1] == '.' || (chars[i - 1] == '\\' && chars[i - 2] == '\\')))
						{
							sb.Append(chars[i]);
						}
						else
						{
							sb.Append('%');
							sb.Append(PalFormatter.IntToStrX2(chars[i]));
						}
						break;

					case ']':
						if ((i + 1) < chars.Length && chars[i + 1] == '.')
						{
							sb.Append(chars[i]);
						}
						else if (i >= 2 && (chars[i - 1] == '.' || (chars[i - 1] == '\\' && chars[i - 2] == '\\')))
						{
							sb.Append(chars[i]);
						}
						else
						{
							sb.Append('%');
							sb.Append(PalFormatter.IntToStrX2(chars[i]));
						}
						break;

					case ' ':
					case '\"':
					case '{':
					case '}':
						if (i >= 2 && (chars[i - 1] == '.' || (chars[i - 1] == '\\' && chars[i - 2] == '\\')))
						{
							sb.Append(chars[i]);
						}
						else
						{
							sb.Append('%');
							sb.Append(PalFormatter.IntToStrX2(chars[i]));
						}
						break;

					// Everything else, '%' and '#' included, passes through unchanged.
					default:
						sb.Append(chars[i]);
						break;
				}
			}
			return sb.ToString();
		}

		internal static String UrlEncode248(String str)
		{
			var sb = new StringBuilder(str.Length);
			var chars = str.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				switch (chars[i])
				{
					case ' ':
					case '\"':
					case '#':
					case '[':
					case ']':
					case '{':
					case '}':
						// Unlike UrlEncode, this also escapes '#' and spares only characters
						// preceded by two backslashes; a preceding '.' gives no exception.
						if (i >= 2 && chars[i - 1] == '\\' && chars[i - 2] == '\\')
						{
							sb.Append(chars[i]);
						}
						else
						{
							sb.Append('%');
							sb.Append(PalFormatter.IntToStrX2(chars[i]));
						}
						break;

					default:
						sb.Append(chars[i]);
						break;
				}
			}
			return sb.ToString();
		}

		internal static string UrlDecode(string str)
		{
			if (str == null)
			{
				return null;
			}

			var sb = new StringBuilder(str.Length);
			var chars = str.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				// Decodes %XY only when two hex digits follow and their value (first digit times
				// 16 plus the second) is at most 127. Otherwise the '%' is copied as is, so %E4
				// and %zz stay as written.
				if (chars[i] == '%' && (i + 2) < chars.Length)
				{
					if (NumberHelper.IsHexNumber(chars[i + 1]) && NumberHelper.IsHexNumber(chars[i + 2]))
					{
						int v = (NumberHelper.HexToNumber(chars[i + 1]) << 4) + NumberHelper.HexToNumber(chars[i + 2]);
						if (v > 127)
						{
							sb.Append(chars[i]);
						}
						else
						{
							sb.Append((char)v);
							i += 2;
						}
					}
					else
					{
						sb.Append(chars[i]);
					}
				}
				else
				{
					sb.Append(chars[i]);
				}
			}
			return sb.ToString();
		}
	}
}
