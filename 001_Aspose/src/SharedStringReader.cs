/*
 * Parses a spreadsheet shared-string table ("sst") from an XML token reader into the workbook's
 * shared string collection. ReadSharedStrings walks each "si" item, builds it through
 * ReadSharedItem and stores it with its position; ReadSharedItem gathers plain text, rich-text
 * runs and phonetic data through ReadRichTextRun, ReadPhoneticRun and ReadPhoneticProperties, then
 * picks the simplest result type that holds them. The table-level xml:space setting is kept in
 * preserveSpace and reused by ReadSharedString for items read later.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class SharedStringReader
{
	internal SharedStringReader(WorkbookLoadContext c)
	{
		this.loadContext = c;
		this.sharedStrings = this.loadContext.SourceWorkbook.Worksheets.cjbz;
	}

	internal void ReadSharedStrings(XmlTokenReader c)
	{
		// A root that is not an "sst" element, or an empty one, leaves the collection untouched.
		if (!this.IsSharedStringTable(c))
		{
			return;
		}
		if (c.IsEmptyElement())
		{
			return;
		}
		this.preserveSpace = SharedStringReader.HasPreserveSpace(c);
		this.index = 0;
		c.Read();
		AbstractInterruptMonitor interruptMonitor = this.loadContext.SourceWorkbook.cisg;
		while (DocumentHelpers.AdvanceToStart(c))
		{
			// Checked before each element; when it reports true, reading stops and the strings
			// already stored stay.
			if (interruptMonitor.aocy(50))
			{
				break;
			}
			if (c.GetQualifiedName() == "si")
			{
				CellText cellText;
				if (c.IsEmptyElement())
				{
					c.SkipElementContent();
					cellText = new CellText(string.Empty, 0);
				}
				else
				{
					cellText = SharedStringReader.ReadSharedItem(c, this.loadContext.SourceWorkbook.Worksheets, this.loadContext.GetLocalNames(), this.preserveSpace);
				}
				// Extra records the item's order among "si" elements, counting empty ones; other
				// elements are skipped without advancing index.
				cellText.Extra = this.index;
				this.sharedStrings.Store(cellText);
				this.index++;
			}
			else
			{
				c.SkipElementContent();
			}
		}
	}

	internal CellText ReadSharedString(XmlTokenReader c)
	{
		CellText cellText = SharedStringReader.ReadSharedItem(c, this.loadContext.SourceWorkbook.Worksheets, this.loadContext.GetLocalNames(), this.preserveSpace);
		// When Describe yields an entry, its Position is incremented and it replaces the parsed
		// item; otherwise the item from Find is returned with Position reset to 0.
		CellText cellText2 = this.sharedStrings.Describe(cellText);
		if (cellText2 != null)
		{
			cellText2.Position++;
			return cellText2;
		}
		cellText = this.sharedStrings.Find(cellText);
		cellText.Position = 0;
		return cellText;
	}

	private static void ReadPhoneticProperties(XmlTokenReader c, RowData e, Hashtable g)
	{
		if (c.HasAttributes())
		{
			while (c.MoveToNextAttribute())
			{
				string text = c.GetQualifiedName();
				if (text == "continuation")
				{
					// The attribute value is a key into g, and asin is set only when g maps it;
					// unmatched dataType and length values are ignored.
					object obj = g[c.ReadValueInt(1)];
					if (obj != null)
					{
						e.asin = (int)obj;
					}
				}
				else if (text == "dataType")
				{
					string text2 = c.GetValue();
					if (text2 == "shNumFmt")
					{
						e.asip(CellPositionKind.SharedNumberFormat);
					}
					else if (text2 == "n")
					{
						e.asip(CellPositionKind.Number);
					}
					else if (text2 == "none")
					{
						e.asip(CellPositionKind.None);
					}
					else if (text2 == "str")
					{
						e.asip(CellPositionKind.String);
					}
				}
				else if (text == "length")
				{
					string text3 = c.GetValue();
					if (text3 == "SHORT")
					{
						e.asip(CellAlignmentKind.Short);
					}
					else if (text3 == "MULTIPLE_MEDIUM")
					{
						e.asip(CellAlignmentKind.MultipleMedium);
					}
					else if (text3 == "MULTIPLE_EXTA_LARGE")
					{
						e.asip(CellAlignmentKind.MultipleExtraLarge);
					}
					else if (text3 == "LONG")
					{
						e.asip(CellAlignmentKind.Long);
					}
				}
			}
			c.ResetToRoot();
		}
		c.SkipElementContent();
	}

	internal static CellText ReadSharedItem(XmlTokenReader c, WorksheetCollection e, Hashtable g, bool i)
	{
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return new CellText(string.Empty, 0);
		}
		string text = null;
		System.Text.StringBuilder stringBuilder = null;
		short[] array = null;
		int num2 = 0;
		RowData rowData = null;
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			// Children are told apart by first letter: "p..." goes to phonetic properties, "t..."
			// to plain text, and "r..." to a rich-text run when the name is one letter long or to
			// a phonetic run otherwise.
			char c2 = c.GetQualifiedName()[0];
			if (c2 != 'p')
			{
				if (c2 != 'r')
				{
					if (c2 != 't')
					{
						c.SkipElementContent();
					}
					else if (!c.IsEmptyElement())
					{
						c.SetInTextMode(i || SharedStringReader.HasPreserveSpace(c));
						text = c.ReadElementText();
						c.SetInTextMode(false);
					}
					else
					{
						c.SkipElementContent();
					}
				}
				else if (!c.IsEmptyElement())
				{
					if (c.GetQualifiedName().Length == 1)
					{
						if (stringBuilder == null)
						{
							stringBuilder = new System.Text.StringBuilder();
							// Each run takes two shorts, start offset and font value; the array
							// starts with room for one run and, once full, grows to twice the run
							// count plus 50, e.g. from 2 to 52 when the second run arrives.
							array = new short[2];
						}
						else if (num2 * 2 >= array.Length)
						{
							short[] array2 = new short[num2 * 2 + 50];
							Array.Copy(array, array2, array.Length);
							array = array2;
						}
						num2 += SharedStringReader.ReadRichTextRun(c, stringBuilder, num2, array, e, i);
					}
					else
					{
						if (rowData == null)
						{
							rowData = new RowData();
						}
						// The run's default end is the length of the "t" text read so far, or 0 if
						// none was read.
						CellRun cellRun = SharedStringReader.ReadPhoneticRun(c, (text == null) ? 0 : text.Length, i);
						rowData.asio.mra(cellRun);
					}
				}
				else
				{
					c.SkipElementContent();
				}
			}
			else
			{
				if (rowData == null)
				{
					rowData = new RowData();
				}
				SharedStringReader.ReadPhoneticProperties(c, rowData, g);
			}
		}
		// Phonetic data without any run is dropped.
		if (rowData != null && rowData.asio.Count == 0)
		{
			rowData = null;
		}
		CellText cellText = null;
		// With no runs and no phonetic data the result is the "t" text, or an empty string if none
		// was seen.
		if (num2 == 0 && rowData == null)
		{
			if (text == null)
			{
				text = string.Empty;
			}
			cellText = new CellText(text, 0);
		}
		else if (num2 == 1 && array[1] == -1 && rowData == null)
		{
			text = stringBuilder.ToString();
			cellText = new CellText(text, 0);
		}
		else
		{
			byte[] array3 = null;
			if (num2 != 0)
			{
				int num3 = 0;
				int num4 = num2;
				// A leading run with font value -1 is skipped; every other run becomes 4
				// little-endian bytes, start offset then font value, so two runs give 8 bytes.
				if (array[1] == -1)
				{
					num4--;
					num3 = 1;
				}
				if (num4 > 0)
				{
					array3 = new byte[num4 * 4];
					for (int i2 = 0; i2 < num4; i2++)
					{
						short num5 = array[num3 * 2];
						short num6 = array[num3 * 2 + 1];
						num3++;
						int num7 = i2 * 4;
						array3[num7] = (byte)num5;
						array3[num7 + 1] = (byte)(num5 >> 8);
						array3[num7 + 2] = (byte)num6;
						array3[num7 + 3] = (byte)(num6 >> 8);
					}
				}
				// Once any run exists, the runs' joined text replaces any "t" text.
				text = stringBuilder.ToString();
			}
			if (rowData != null)
			{
				rowData.asip(text, array3);
				cellText = rowData;
			}
			else if (array3 != null)
			{
				cellText = new CellData2(text, array3, 0);
			}
			else
			{
				cellText = new CellText(text, 0);
			}
		}
		return cellText;
	}

	private static CellRun ReadPhoneticRun(XmlTokenReader c, int e, bool g)
	{
		if (c.IsEmptyElement())
		{
			c.SkipElementContent();
			return null;
		}
		CellRun cellRun = new CellRun();
		int num = 0;
		int num2 = e;
		if (c.HasAttributes())
		{
			while (c.MoveToNextAttribute())
			{
				string text;
				if ((text = c.GetQualifiedName()) != null)
				{
					if (text == "start")
					{
						num = c.ReadValueInt(1);
						continue;
					}
					if (text == "end")
					{
						num2 = c.ReadValueInt(1);
						continue;
					}
				}
			}
		}
		cellRun.bxnl = num;
		cellRun.bxnm = num2 - num;
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			if (c.IsEmptyElement())
			{
				c.SkipElementContent();
			}
			else if (c.GetQualifiedName()[0] == 't')
			{
				c.SetInTextMode(g || SharedStringReader.HasPreserveSpace(c));
				string bxnn = c.ReadElementText();
				c.SetInTextMode(false);
				cellRun.bxnn = bxnn;
			}
			else
			{
				c.SkipElementContent();
			}
		}
		return cellRun;
	}

	private static int ReadRichTextRun(XmlTokenReader c, System.Text.StringBuilder e, int g, short[] i, WorksheetCollection o, bool v)
	{
		if (c.IsEmptyElement())
		{
			throw new CellsException(ExceptionType.InvalidData, "si element doesn't exist.");
		}
		short num = (short)e.Length;
		StyleOverlay styleOverlay = null;
		c.Read();
		while (DocumentHelpers.AdvanceToStart(c))
		{
			if (c.IsEmptyElement())
			{
				c.SkipElementContent();
			}
			else
			{
				char c2 = c.GetQualifiedName()[0];
				if (c2 != 'r')
				{
					if (c2 != 't')
					{
						c.SkipElementContent();
					}
					else
					{
						c.SetInTextMode(v || SharedStringReader.HasPreserveSpace(c));
						string value = c.ReadElementText();
						c.SetInTextMode(false);
						e.Append(value);
					}
				}
				else
				{
					styleOverlay = StylesReader.ReadFontEntry(c, o, "r");
				}
			}
		}
		// A run that adds no text is not recorded and its style is discarded.
		if ((int)num == e.Length)
		{
			return 0;
		}
		int num2 = 0;
		// Only a first run without font properties gets -1; later ones without them get 0, and
		// those with them get the index from AddDefaultFont.
		if (g == 0 && styleOverlay == null)
		{
			num2 = -1;
		}
		if (styleOverlay != null)
		{
			num2 = EnumStringConverter.AddDefaultFont(styleOverlay, o);
		}
		i[g * 2] = num;
		i[g * 2 + 1] = (short)num2;
		return 1;
	}

	internal static bool HasPreserveSpace(XmlTokenReader c)
	{
		ContextState contextState = c.GetAttributeNode("xml:space", null);
		return contextState != null && !contextState.bgqq();
	}

	internal static string TrimXmlWhitespace(string c)
	{
		// Strips tab, LF, CR and space from both ends, e.g. "  ab " becomes "ab", and
		// all-whitespace input gives an empty string; the input must not be empty, since its first
		// character is read unchecked.
		if (SharedStringReader.IsXmlWhitespace(c[0]))
		{
			int num = 1;
			while (num < c.Length && SharedStringReader.IsXmlWhitespace(c[num]))
			{
				num++;
			}
			if (num == c.Length)
			{
				return string.Empty;
			}
			if (SharedStringReader.IsXmlWhitespace(c[c.Length - 1]))
			{
				int num2 = c.Length - 2;
				while (num2 > num && SharedStringReader.IsXmlWhitespace(c[num2]))
				{
					num2--;
				}
				return c.Substring(num, num2 - num + 1);
			}
			return c.Substring(num);
		}
		else
		{
			if (SharedStringReader.IsXmlWhitespace(c[c.Length - 1]))
			{
				int num3 = c.Length - 2;
				while (num3 > 0 && SharedStringReader.IsXmlWhitespace(c[num3]))
				{
					num3--;
				}
				return c.Substring(0, num3 + 1);
			}
			return c;
		}
	}

	private static bool IsXmlWhitespace(char c)
	{
		switch (c)
		{
		case '\t':
		case '\n':
		case '\r':
		case ' ':
			break;
		default:
			return false;
		}
		return true;
	}

	private bool IsSharedStringTable(XmlTokenReader c)
	{
		c.MoveToContent();
		if (c.GetNodeType() != NodeKind2.Element || c.GetQualifiedName() != "sst")
		{
			return false;
		}
		return true;
	}

	private WorkbookLoadContext loadContext;

	private IItemCollection sharedStrings;

	private int index;

	private bool preserveSpace;
}
