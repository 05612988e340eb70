/*
 * Provides the string rules used when writing and reading formula text. They cap formula length,
 * quote sheet names with embedded apostrophes doubled, and decide whether a sheet name, URL,
 * defined name or pivot item must be quoted. A name needs quotes when it contains special
 * characters, starts with a digit, or could be read as an A1 or R1C1 cell address. The
 * unparsed-formula helpers pack formula text behind a flag byte, then read that byte back to
 * decode the text and to match or rebuild parser settings.
 */
using System;
using System.Text;
using Aspose.Cells.BinaryFileFormat;
using Aspose.Cells.BinaryFileFormat.Containers;
using Aspose.Cells.BinaryFileFormat.Containers.Biff8;
using Aspose.Cells.BinaryFileFormat.FormulaModel.Algorithms;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel.Evaluation;
using Aspose.Cells.FormulaModel.Util;

namespace Aspose.Cells.FormulaModel
{
	internal abstract class FormulaNodeStringUtil
	{
		public static void ValidateFormulaLength(string formula)
		{
			// Text of exactly 8192 characters is accepted only when it starts with '=', so the
			// limit applies to the formula body; an empty string never reaches the index because
			// its length is not 8192.
			if (formula.Length > 8192 || (formula.Length == 8192 && formula[0] != '='))
			{
				throw new CellsException(ExceptionType.Formula, "You can't use more than 8192 characters in a formula.");
			}
		}

		/// <summary>
		/// Wraps the name in apostrophes and doubles each embedded one; for "a'b" the loop copies
		/// "a'", adds a second apostrophe, then copies "b", producing "'a''b'".
		/// </summary>
		public static void AppendQuotedSheet(string sheetName, StringBuilder sb)
		{
			sb.Append('\'');
			int num = sheetName.IndexOf('\'');
			if (num < 0)
			{
				sb.Append(sheetName);
				sb.Append('\'');
				return;
			}
			int num2 = 0;
			while (true)
			{
				// Advancing past the found apostrophe makes the copied slice end with it, so the
				// extra apostrophe appended next doubles it.
				num++;
				sb.Append(sheetName, num2, num - num2);
				sb.Append('\'');
				if (num == sheetName.Length)
				{
					break;
				}
				num2 = num;
				num = sheetName.IndexOf('\'', num);
				if (num < 0)
				{
					sb.Append(sheetName, num2, sheetName.Length - num2);
					break;
				}
			}
			sb.Append('\'');
		}

		public static bool NeedQuoteForExcelSheet(string str, FormulaExpressionRelInfo relInfo)
		{
			// The 2003 row and column limits apply only when the workbook is in the 2003 format
			// and is not being saved.
			return NeedQuoteForExcelSheet(str, relInfo.IsZS, relInfo.Is2003, relInfo.Is2003 && relInfo.ProcessType != CellsProcessType.Saving, relInfo.BaseRow, (int)relInfo.BaseColumn);
		}

		public static bool NeedQuoteForExcelSheet(string str, bool isZS, bool isXls, bool limit03, int baseRow, int baseCol)
		{
			if (string.IsNullOrEmpty(str))
			{
				return false;
			}
			// The first-character switch catches names Excel would read as numbers, booleans or
			// R1C1 references. Examples are a leading digit or '.', "C" or "R" alone or followed
			// by a digit, "RC" alone or followed by a digit, and "true" or "false" in any case.
			char[] array = str.ToCharArray();
			int num = 0;
			switch (array[0])
			{
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
				return true;
			case 'C':
			case 'c':
				if (array.Length == 1)
				{
					return true;
				}
				if (array[1] >= '0' && array[1] <= '9')
				{
					return true;
				}
				// For a name starting with C, R or RC, the scan below and the dot tracking begin
				// after that prefix.
				num = 1;
				break;
			case 'R':
			case 'r':
				if (array.Length == 1)
				{
					return true;
				}
				if (array[1] >= '0' && array[1] <= '9')
				{
					return true;
				}
				num = 1;
				if (array[1] == 'c' || array[1] == 'C')
				{
					if (array.Length == 2)
					{
						return true;
					}
					if (array[2] >= '0' && array[2] <= '9')
					{
						return true;
					}
					num = 2;
				}
				break;
			case 'f':
			case 'F':
				// OR-ing with 0x20 lowers ASCII letters, so "FALSE", "False" and "false" all
				// match.
				if (array.Length == 5 && (array[1] | 0x20) == 97 && (array[2] | 0x20) == 108 && (array[3] | 0x20) == 115 && (array[4] | 0x20) == 101)
				{
					return true;
				}
				break;
			case 't':
			case 'T':
				if (array.Length == 4 && (array[1] | 0x20) == 114 && (array[2] | 0x20) == 117 && (array[3] | 0x20) == 101)
				{
					return true;
				}
				break;
			case '.':
				return true;
			}
			// num2 holds the start of the current dot-separated segment, or -1 once dot tracking
			// is off.
			int num2 = num;
			for (; num < array.Length; num++)
			{
				switch (array[num])
				{
				case ' ':
				case '!':
				case '"':
				case '#':
				case '$':
				case '%':
				case '&':
				case '\'':
				case '(':
				case ')':
				case '+':
				case ',':
				case '-':
				case '/':
				case ':':
				case ';':
				case '<':
				case '=':
				case '>':
				case '@':
				case '\\':
				case '^':
				case '`':
				case '{':
				case '|':
				case '}':
				case '~':
				case '\u00a0':
				case '\u2017':
				case '’':
				case '”':
				case '\u3000':
				case '、':
				case '（':
				case '）':
					return true;
				case '.':
					if (num2 > -1)
					{
						// A dot that follows a digit, in a segment that does not start with a
						// digit, opens a new segment; the second such dot past index 1 forces
						// quotes. For "A1.B2.C" the first dot moves num2 to 3 and the second
						// returns true. Any other dot turns tracking off.
						if (array[num - 1] < '0' || array[num - 1] > '9' || (array[num2] >= '0' && array[num2] <= '9'))
						{
							num2 = -1;
						}
						else
						{
							if (num2 > 1)
							{
								return true;
							}
							num2 = num + 1;
						}
					}
					break;
				default:
					// Code points above U+FF00, the full-width forms, always force quotes.
					if (array[num] > '\uff00')
					{
						return true;
					}
					break;
				}
			}
			// When nothing above forced quotes, the name still needs them if the whole of it
			// parses as a cell address.
			return IsAddress(array, 0, array.Length, isZS, isXls, limit03, baseRow, baseCol);
		}

		public static bool IsAddress(FormulaExpressionRelInfo relInfo, char[] cs, int start, int end)
		{
			return IsAddress(cs, start, end, relInfo.IsZS, relInfo.Is2003, relInfo.Is2003 && relInfo.ProcessType != CellsProcessType.Saving, relInfo.BaseRow, (int)relInfo.BaseColumn);
		}

		public static bool IsAddress(char[] cs, int start, int end, bool isZS, bool isXls, bool limit03, int baseRow, int baseCol)
		{
			// Both parses read the whole array, from 0 to cs.Length. A1 is tried first with 65536
			// rows and 256 columns under the 2003 limit, otherwise with 1048576 and 16384; R1C1 is
			// tried next. A result with neither of the tested high bits set counts as an address.
			long num = (limit03 ? ReferenceParser.ParseA1Address(cs, 0, cs.Length, 65536, 256) : ReferenceParser.ParseA1Address(cs, 0, cs.Length, 1048576, 16384));
			if ((num & 0x30000000000000L) == 0L)
			{
				return true;
			}
			num = ReferenceParser.ParseRCAddress(cs, 0, cs.Length, isZS, isXls, limit03, baseRow, baseCol);
			if ((num & 0x30000000000000L) == 0L)
			{
				return true;
			}
			return false;
		}

		public static bool IsRefSign(char s)
		{
			if (s != '!')
			{
				// Accepts the full-width exclamation mark as well as '!'.
				return s == '！';
			}
			return true;
		}

		public static bool NeedQuoteForOdsSheet(string str)
		{
			return str.IndexOf(' ') > -1;
		}

		public static bool NeedQuoteForUrl(string str, FormulaExpressionRelInfo relInfo)
		{
			if (string.IsNullOrEmpty(str))
			{
				return false;
			}
			char[] array = str.ToCharArray();
			// Only a leading digit forces quotes here; the R/C prefixes, booleans and dot rules
			// used for sheet names do not apply.
			switch (array[0])
			{
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
				return true;
			}
			int num = 0;
			while (num < array.Length)
			{
				switch (array[num])
				{
				case ' ':
				case '!':
				case '"':
				case '#':
				case '$':
				case '%':
				case '&':
				case '\'':
				case '(':
				case ')':
				case '+':
				case ',':
				case '-':
				case '/':
				case ':':
				case ';':
				case '<':
				case '=':
				case '>':
				case '@':
				case '\\':
				case '^':
				case '`':
				case '{':
				case '|':
				case '}':
				case '~':
				case '\u00a0':
				case '’':
				case '”':
				case '\u3000':
				case '、':
					return true;
				default:
					if (array[num] > '\uff00')
					{
						return true;
					}
					num++;
					break;
				}
			}
			return false;
		}

		public static bool NeedQuoteForName(string str)
		{
			char[] array = str.ToCharArray();
			return NeedQuoteForName(array, 0, array.Length);
		}

		public static bool NeedQuoteForName(char[] cs, int start, int end)
		{
			for (int i = start; i < end; i++)
			{
				switch (cs[i])
				{
				case ' ':
				case '!':
				case '"':
				case '\'':
				case '+':
				case '-':
				case '[':
				case ']':
				case '\u00a0':
				case '’':
				case '”':
				case '\u3000':
				case '、':
					return true;
				}
			}
			return false;
		}

		public static bool NeedQuoteForName(string str, FormulaExpressionRelInfo relInfo)
		{
			char[] array = str.ToCharArray();
			if (NeedQuoteForName(array, 0, array.Length))
			{
				return true;
			}
			// A name free of special characters still needs quotes if it reads as an A1 or R1C1
			// address under the workbook's settings.
			return IsAddress(relInfo, array, 0, array.Length);
		}

		public static bool NeedPivotQuote(string str)
		{
			int num = 0;
			for (int i = 0; i < str.Length; i++)
			{
				switch (str[i])
				{
				case ' ':
				case '!':
				case '#':
				case '$':
				case '%':
				case '&':
				case '\'':
				case '(':
				case ')':
				case '+':
				case ',':
				case '-':
				case '/':
				case ':':
				case '<':
				case '=':
				case '>':
				case '@':
				case '\\':
				case '{':
				case '|':
				case '}':
				case '~':
				case '（':
				case '）':
					return true;
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					// A digit in first position forces quotes. Later digits are only counted, so
					// the final comparison can succeed only for an empty string, which returns
					// true.
					if (i == 0)
					{
						return true;
					}
					num++;
					break;
				}
			}
			return num == str.Length;
		}

		public static string GetStringInQuote(string val)
		{
			return val.Replace("'", "''");
		}

		/// <summary>
		/// Layout is one flag byte followed by the text. Bit 1 marks UTF-16 text, used when the
		/// single-byte encoding does not give one byte per character; bit 2 marks R1C1, 4 local, 8
		/// book index, and 0x10 a '['. For example, "A1" with only isLocal set gives header 0x04
		/// followed by two bytes.
		/// </summary>
		public static byte[] ToUnparsedBinary(string formula, bool isR1C1, bool isLocal, bool useBookIndex)
		{
			byte[] array = BiffStringHelper.GetStringData(formula);
			byte b = 0;
			if (array.Length != formula.Length)
			{
				array = Encoding.Unicode.GetBytes(formula);
				b = (byte)(b | 1);
			}
			if (isR1C1)
			{
				b = (byte)(b | 2);
			}
			if (isLocal)
			{
				b = (byte)(b | 4);
			}
			if (useBookIndex)
			{
				b = (byte)(b | 8);
			}
			if (formula.IndexOf('[') > -1)
			{
				b = (byte)(b | 0x10);
			}
			byte[] array2 = new byte[array.Length + 1];
			Array.Copy(array, 0, array2, 1, array.Length);
			array2[0] = b;
			return array2;
		}

		public static string ToUnparsedFormula(byte[] data)
		{
			try
			{
				// Any failure, including an empty array with no flag byte, becomes a
				// CellsException.
				if ((data[0] & 1) != 0)
				{
					return Encoding.Unicode.GetString(data, 1, data.Length - 1);
				}
				return BiffStringHelper.GetASCIIString(data, 1, data.Length - 1);
			}
			catch
			{
				throw new CellsException(ExceptionType.Formula, "Invalid formula");
			}
		}

		public static FormulaParseRelInfo BuildParserForUnparsed(byte[] data, FormulaParseRelInfo relInfo)
		{
			bool flag = (data[0] & 4) != 0;
			bool flag2 = (data[0] & 8) != 0;
			// When the locale, book-index and R1C1 bits already match, the caller's info is
			// returned as is.
			if (relInfo.LocaleDependent == flag && flag2 == relInfo.UseSupbookIndex && relInfo.IsRC == ((data[0] & 2) != 0))
			{
				return relInfo;
			}
			// A set book-index bit selects the Saving process type and a clear one selects None;
			// the file format follows Is2003. IsRC and Revision are assigned after Copy, so they
			// come from the flag byte and the caller whatever Copy set.
			FormulaParseRelInfo formulaParseRelInfo = new FormulaParseRelInfo(relInfo.Workbook, (!flag2) ? CellsProcessType.None : CellsProcessType.Saving, flag, relInfo.Is2003 ? FileFormatType.Excel97To2003 : FileFormatType.Xlsx);
			formulaParseRelInfo.Copy(relInfo);
			formulaParseRelInfo.IsRC = (data[0] & 2) != 0;
			formulaParseRelInfo.Revision = relInfo.Revision;
			return formulaParseRelInfo;
		}

		public static bool MatchUnparsed(byte[] data, FormulaExpressionRelInfo relInfo)
		{
			if (relInfo.LocaleDependent != ((data[0] & 4) != 0))
			{
				return false;
			}
			if (relInfo.IsRC != ((data[0] & 2) != 0))
			{
				return false;
			}
			// The book-index bit matters only when the stored text contained '[', so other
			// formulas match regardless of UseSupbookIndex.
			if ((data[0] & 0x10) != 0 && ((data[0] & 8) != 0) != relInfo.UseSupbookIndex)
			{
				return false;
			}
			return true;
		}
	}
}
