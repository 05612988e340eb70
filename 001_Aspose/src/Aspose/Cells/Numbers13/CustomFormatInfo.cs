/*
 * Turns a workbook's custom number format strings into table-data list entries. NumberFormat
 * gathers the ODS number formats. For every non-empty custom string, ParseCustomString records
 * flags (negative section, date tokens, color, currency, percent, thousands separator) and digit
 * counts in a CustomFormatInfo. Each result is wrapped by Add_TSTTableDataList_ListEntry_Msg
 * around a nested message from Add_TSKFormatStructArchive_Msg and inserted under the
 * .TST.TableDataList node of the message tree. The result is also recorded in the static
 * customList, and sizes across the tree are recalculated at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using Aspose.Cells.Ods;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
	internal class CustomFormatInfo
	{
		/// <summary>
		/// _key becomes the list entry key; NumberFormat passes 1, 2, 3 and so on, in the order of
		/// the non-empty custom formats.
		/// </summary>
		internal static CustomFormatInfo ParseCustomString(String custom, int _key)
		{
			CustomFormatInfo customFormatInfo = new CustomFormatInfo();
			customFormatInfo.OriginalFormat = custom;
			customFormatInfo.key = _key;
			// Only the second ';' section is kept as the negative format, and further sections are
			// ignored. For example, "#,##0.00;[Red]-#,##0.00" gives HasNegativeFormat true and
			// NegativeFormat "[Red]-#,##0.00".
			string[] parts = custom.Split(new char[] { ';' });
			customFormatInfo.HasNegativeFormat = parts.Length > 1;
			if (customFormatInfo.HasNegativeFormat)
			{
				customFormatInfo.NegativeFormat = parts[1];
			}
			// Bracketed sections are stripped before the date search, so the d in "[Red]" does not
			// count. Any remaining y, M or d run, in either case, sets the date flag.
			Match dateMatch = Regex.Match(Regex.Replace(custom, "\\[[^\\]]*\\]", ""), CustomFormatInfo.DatePattern, RegexOptions.IgnoreCase);
			if (dateMatch.Success)
			{
				// The date symbol is this fixed value whichever date tokens appeared.
				customFormatInfo.DateSymbol = "yyyy/M/d";
				customFormatInfo.HasDateFormat = true;
			}
			// Only the first of these five color names found in brackets is kept, with the casing
			// it has in the string.
			string colorPattern = "\\[(Red|Green|Blue|Yellow|Black)\\]";
			Match colorMatch = Regex.Match(custom, colorPattern, RegexOptions.IgnoreCase);
			if (colorMatch.Success)
			{
				customFormatInfo.Color = colorMatch.Groups[1].Value;
			}
			// Only the first currency symbol found decides CountryCurrency, and the pattern admits
			// just the four symbols listed below.
			if (Regex.IsMatch(custom, CustomFormatInfo.CurrencyPattern))
			{
				customFormatInfo.HasCurrencySymbol = true;
				Match currencyMatch = Regex.Match(custom, CustomFormatInfo.CurrencyPattern);
				customFormatInfo.CurrencySymbol = currencyMatch.Value;
				switch (customFormatInfo.CurrencySymbol)
				{
				case "$":
					customFormatInfo.CountryCurrency = "USD";
					break;
				case "¥":
					customFormatInfo.CountryCurrency = "CNY";
					break;
				case "€":
					customFormatInfo.CountryCurrency = "EUR";
					break;
				case "£":
					customFormatInfo.CountryCurrency = "GBP";
					break;
				default:
					throw new CellsException(ExceptionType.InvalidData, "Invalid Currency Symbols for Numbers!");
				}
			}
			// A '%' or ',' anywhere in the string, including inside brackets or the negative
			// section, sets these flags.
			if (custom.Contains("%"))
			{
				customFormatInfo.HasPercent = true;
			}
			if (custom.Contains(","))
			{
				customFormatInfo.HasThousandSeparator = true;
			}
			CustomFormatInfo.ParseIntegerAndDecimalParts(custom, customFormatInfo);
			return customFormatInfo;
		}

		/// <summary>
		/// Reads digit counts only from the first integer run and the first decimal run in the
		/// whole string, not per section.
		/// </summary>
		private static void ParseIntegerAndDecimalParts(string custom, CustomFormatInfo info)
		{
			// The first run of # and 0 placeholders, with at most one comma, is the integer part.
			// Its 0 count is MinIntegerDigits: "#,##0.00" matches "#,##0", which gives 1.
			string integerPattern = "[#0]+(,?)[#0]*";
			string decimalPattern = "\\.([#0]+)";
			Match integerMatch = Regex.Match(custom, integerPattern);
			if (integerMatch.Success)
			{
				info.MinIntegerDigits = integerMatch.Value.Replace(",", "").Replace("#", "").Length;
			}
			Match decimalMatch = Regex.Match(custom, decimalPattern);
			if (decimalMatch.Success)
			{
				// DecimalPlaces counts the # and 0 placeholders after the first '.', so "#,##0.00"
				// gives 2; without a '.' it stays 0.
				info.DecimalPlaces = decimalMatch.Groups[1].Value.Length;
			}
		}

		internal static void NumberFormat(Workbook workbook, SaveOptions saveOptions, MessageTreeNode root, string format_table_name)
		{
			object[] styleLists = ODSHelper.GatherStyleList(workbook, saveOptions);
			ArrayList numberFormats = (ArrayList)styleLists[2];
			// customList is replaced on every call, so it reflects only the most recent
			// NumberFormat run.
			CustomFormatInfo.customList = new List<CustomFormatInfo>();
			int count = 0;
			for (int i = 0; i < numberFormats.Count; i++)
			{
				ODSNumberFormat odsnumberFormat = (ODSNumberFormat)numberFormats[i];
				int number = odsnumberFormat.Number;
				string custom = odsnumberFormat.Custom;
				if (!string.IsNullOrEmpty(custom))
				{
					// count advances only for non-empty custom strings. Keys therefore run
					// contiguously from 1, and count - 1 is the zero-based insert position.
					count++;
					CustomFormatInfo customFormatInfo = CustomFormatInfo.ParseCustomString(custom, count);
					StandardMessage standardMessage = CustomFormatInfo.Add_TSTTableDataList_ListEntry_Msg(customFormatInfo, "TST.TableDataList.ListEntry", count, 1);
					MessageTreeNode.FindAndInsertMassage(root, ".TST.TableDataList", ".TST.TableDataList", standardMessage, count - 1);
					CustomFormatInfo.customList.Add(customFormatInfo);
				}
			}
			// Sizes are recomputed once after all insertions, because each insertion changes the
			// lengths of the messages that enclose it.
			MessageTreeNode.ReCalculateSize(root);
		}

		/// <summary>
		/// Builds a list entry with the key in field 1 and refcount in field 2, plus the format
		/// struct as a child message. The entry itself is tagged as length-delimited field 3.
		/// </summary>
		internal static StandardMessage Add_TSTTableDataList_ListEntry_Msg(CustomFormatInfo customInfo, string msgName, int key, int refcount)
		{
			StandardMessage standardMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName]);
			StandardFieldInfo standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)key);
			standardMessage.fields.Add(standardFieldInfo);
			standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)refcount);
			standardMessage.fields.Add(standardFieldInfo);
			// The format type starts at 256, and later checks override earlier ones. A string with
			// both a currency symbol and '%' gets 258, and any date match wins with 261.
			int formatType = 256;
			if (customInfo.HasCurrencySymbol)
			{
				formatType = 257;
			}
			if (customInfo.HasPercent)
			{
				formatType = 258;
			}
			if (customInfo.HasDateFormat)
			{
				formatType = 261;
			}
			StandardMessage standardMessage2 = CustomFormatInfo.Add_TSKFormatStructArchive_Msg("TSK.FormatStructArchive", formatType, customInfo);
			standardMessage.mesgs.Add(standardMessage2);
			standardMessage.tag.WireType = WireType.LengthDelimited;
			standardMessage.tag.FieldIndex = 3;
			standardMessage.size = standardMessage.GetSize();
			return standardMessage;
		}

		/// <summary>
		/// Writes format_type (field 1), decimal places (2), an optional currency code (3), the
		/// negative flag as 0 or 1 (4), the thousands flag (5) and an optional date symbol (14). It
		/// then tags the message as length-delimited field 6 of its parent.
		/// </summary>
		internal static StandardMessage Add_TSKFormatStructArchive_Msg(string msgName, int format_type, CustomFormatInfo customInfo)
		{
			StandardMessage standardMessage = new StandardMessage((DefMessage)ImpProtos.messageArchive.messageMaps["." + msgName]);
			StandardFieldInfo standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[1], new ProtobufTag(1, WireType.Varint), (uint)format_type);
			standardMessage.fields.Add(standardFieldInfo);
			standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[2], new ProtobufTag(2, WireType.Varint), (uint)customInfo.DecimalPlaces);
			standardMessage.fields.Add(standardFieldInfo);
			// CurrencySymbol is set only when a currency symbol matched, and in that case
			// CountryCurrency was set as well.
			if (customInfo.CurrencySymbol != null)
			{
				standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[3], new ProtobufTag(3, WireType.LengthDelimited), customInfo.CountryCurrency);
				standardMessage.fields.Add(standardFieldInfo);
			}
			standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[4], new ProtobufTag(4, WireType.Varint), (uint)(customInfo.HasNegativeFormat ? 1 : 0));
			standardMessage.fields.Add(standardFieldInfo);
			standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[5], new ProtobufTag(5, WireType.Varint), customInfo.HasThousandSeparator);
			standardMessage.fields.Add(standardFieldInfo);
			// DateSymbol is non-null only when the date pattern matched, so field 14 is written
			// only for date formats.
			if (customInfo.DateSymbol != null)
			{
				standardFieldInfo = ImpProtos.CreateField((DefMessageField)standardMessage.defMsg.Fields[14], new ProtobufTag(14, WireType.LengthDelimited), customInfo.DateSymbol);
				standardMessage.fields.Add(standardFieldInfo);
			}
			standardMessage.tag.WireType = WireType.LengthDelimited;
			standardMessage.tag.FieldIndex = 6;
			standardMessage.size = standardMessage.GetSize();
			return standardMessage;
		}

		/// <summary>
		/// Character class for the four currency symbols that ParseCustomString can map to a
		/// currency code.
		/// </summary>
		private static readonly string CurrencyPattern = "[$¥€£]";

		/// <summary>
		/// Alternatives are tried left to right, so at a given position yyyy is preferred over yy
		/// and MM over M.
		/// </summary>
		private static readonly string DatePattern = "(yyyy|yy|MM|M|dd|d)";

		/// <summary>
		/// Number of 0 placeholders in the integer part; # and the comma are not counted.
		/// </summary>
		internal int MinIntegerDigits;

		internal int DecimalPlaces;

		internal bool HasPercent;

		internal bool HasCurrencySymbol;

		internal bool HasThousandSeparator;

		internal bool HasNegativeFormat;

		internal bool HasDateFormat;

		internal string CurrencySymbol;

		internal string CountryCurrency;

		internal string NegativeFormat;

		internal string Color;

		internal string OriginalFormat;

		internal int key;

		internal string DateSymbol;

		/// <summary>
		/// Static, so it is shared by every caller; NumberFormat fills it in the same order as the
		/// keys.
		/// </summary>
		internal static List<CustomFormatInfo> customList;
	}
}
