/*
 * Holds one name defined in an external (supporting) workbook: its common name properties, the
 * supporting-book record it belongs to, and a parsed formula stored as bytes. Formula text or a
 * token stream is checked and turned into a single 3-D reference token through the private
 * SetRefersTo, which writes the bytes and a cached reference. GetReference reads those bytes back
 * into a calculation node. Anything that fails validation becomes an error token instead of
 * throwing. The byte layout always starts with a length prefix of 2 bytes for the XLS form and 4
 * bytes for the newer form, and every reader and writer here picks the offset from that flag.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Internal.Porting;

namespace	Aspose.Cells
{
	/// <summary>
	/// External Name class represents external Name.
	/// </summary>
	internal class ExternName
	{
    /// <summary>
    /// Shared property bag; most properties below are thin views over it, so setting one through
    /// either path changes the other.
    /// </summary>
    internal NameCommonInfo Props;
    /// <summary>
    /// The supporting-book record is held, not owned; GetReference and SetRefersTo resolve its
    /// position by searching the workbook's supbook list each time.
    /// </summary>
    [CXXRawPointerMember]
    SupbookData supData;
    int m_reserved;

    /// <summary>
    /// Gets SupbookData
    /// </summary>
    internal SupbookData SupbookData
    {
      get { return supData; }
    }

    /// <summary>
    /// Copies the scalar fields and a new formula buffer, converting the length prefix when source
    /// and destination formats differ; Props must already exist, which the constructor guarantees.
    /// </summary>
    internal void Copy(ExternName source, CopyOptions options)
    {
      m_reserved = source.m_reserved;
      Props.Option = source.Props.Option;
      Props.Name = source.Props.Name;
      Props.SheetIndex = source.Props.SheetIndex;
      byte[] dataBytes = source.Props.BinaryFormula;
      if (dataBytes != null)
      {
        if (options.SourceExcelVersion != options.DestExcelVersion)
        {
          // The length is read as a 4-byte int and the output keeps a 2-byte prefix; for example
          // 09 00 00 00 followed by 9 token bytes becomes 09 00 followed by the same 9 bytes, 11
          // bytes in all.
          if (options.SourceExcelVersion == ExcelCategory.Excel2007To2010)//2007->biff8
          {
            //22 02  00 00 00   ->   2002 
            byte[] buf = new byte[BitConverter.ToInt32(dataBytes, 0) + 2];
            buf[0] = dataBytes[0];
            buf[1] = dataBytes[1];
            Array.Copy(dataBytes, 4, buf, 2, buf.Length - 2);
            Props.BinaryFormula = buf;
          }
          else//biff8->2007
          {
            //22 02  -> 22 02 00 00 00 
            byte[] buf = new byte[BitConverter.ToUInt16(dataBytes, 0) + 4];
            buf[0] = dataBytes[0];
            buf[1] = dataBytes[1];
            Array.Copy(dataBytes, 2, buf, 4, buf.Length - 4);
            Props.BinaryFormula = buf;
          }

        }
        else
        {
          // Same format, so only a fresh buffer is made so the two names never share one array.
          byte[] buf = new byte[dataBytes.Length];
          Array.Copy(dataBytes, buf, dataBytes.Length);
          Props.BinaryFormula = buf;
        }
      }
    }
    internal int BuiltInIndex=0;

    internal ExternName(SupbookData supbookData)
    {
      supData = supbookData;
      Props= new NameCommonInfo(true);
    }
    /// <summary>
    /// ReServed and StorageId both read and write m_reserved, so they are one value under two
    /// names.
    /// </summary>
    internal int ReServed
    {
      get { return m_reserved; }
      set { m_reserved = value; }
    }

    internal int StorageId
    {
      get { return m_reserved; }
      set { m_reserved = value; }
    }

    internal int SheetIndex
    {
      get { return Props.SheetIndex; }
      set { Props.SheetIndex = value; }
    }

    internal string Name
    {
      get { return Props.Name; }
      set { Props.Name=value; }
    }

    internal byte[] BinaryFormula
    {
      get { return Props.BinaryFormula; }
      set { Props.BinaryFormula = value; }
    }

		/// <summary>
		/// Parses formula text for this external name; empty text (or a bare "=") clears the
		/// formula, "#REF!" and every failed step store the 0x17 error token, and only a
		/// single-sheet cell or range reference in this same supporting book is kept.
		/// </summary>
		internal void SetRefersTo(FormulaModel.FormulaParseRelInfo relInfo, string refersTo)
		{
			if (string.IsNullOrEmpty(refersTo))
			{
				Props.BinaryFormula = null;
				return;
			}
			if (refersTo[0] == '=')
			{
				refersTo = refersTo.Substring(1);
				if (string.IsNullOrEmpty(refersTo))
				{
					Props.BinaryFormula = null;
					return;
				}
			}
			// Locale-dependent input compares against the workbook's localized error text instead
			// of the literal "#REF!".
			if (relInfo.LocaleDependent)
			{
				if (PalString.EqualsIgnoreCase(
						refersTo,
						relInfo.Workbook.Settings.GlobalizationSettings.GetErrorValueString("#REF!")))
				{
					Props.SetErrorBinary(0x17, relInfo.Is2003);
					return;
				}
			}
			else
			{
				if (PalString.EqualsIgnoreCase(refersTo, "#REF!"))
				{
					Props.SetErrorBinary(0x17, relInfo.Is2003);
					return;
				}
			}
			char[] chs;
      // Text already carrying a book prefix ("[..." or "'[...") is parsed as-is; anything else is
      // rewritten so the parser sees an explicit reference into this supporting book.
      if (refersTo[0] == '[' || (refersTo[0] == '\'' && refersTo[1] == '['))
			{//externType 
				chs = refersTo.ToCharArray();
			}
			else
			{//Local
				bool hasQuot = (refersTo[0] == '\'');
				// refd is true when the text has no '!', meaning it names no sheet, so an extra
				// '!' is inserted after the prefix.
				bool refd = refersTo.IndexOf('!') < 0;
				string supbookPrefix;
				int index;
				// While loading, the prefix is this book's index in the supbook list when found,
				// otherwise its URL; in other modes the URL is always used.
				if (relInfo.ProcessType == CellsSs.CellsProcessType.Loading)
				{
					int supIndex = supData.FindSupbookIndex(relInfo.Worksheets.SupbookList);
					if (supIndex > -1)
					{
						supbookPrefix = PalFormatter.IntToStr(supIndex);
					}
					else
					{
						supbookPrefix = supData.URL;
					}
				}
				else
				{
					supbookPrefix = supData.URL;
				}
				// Example with prefix "1": "Sheet1!A1" (9 chars) becomes "[1]Sheet1!A1" (12), "A1"
				// becomes "[1]!A1" (6), and "'My Sheet'!A1" (13) becomes "'[1]My Sheet'!A1" (16),
				// the leading quote being moved in front of the bracket.
				chs = new char[
						refersTo.Length +
						(refd ? 3 : 2) +
						supbookPrefix.Length];
				if (hasQuot)
				{
					chs[0] = '\'';
					refersTo.CopyTo(1, chs, supbookPrefix.Length + (refd ? 4 : 3), refersTo.Length - 1);
				}
				else
				{
					refersTo.CopyTo(0, chs, supbookPrefix.Length + (refd ? 3 : 2), refersTo.Length);
				}
				index = hasQuot ? 1 : 0;
				chs[index++] = '[';
				supbookPrefix.CopyTo(0, chs, index, supbookPrefix.Length);
				index += supbookPrefix.Length;
				chs[index++] = ']';
				if (refd)
				{
					chs[index++] = '!';
				}
			}
			FormulaModel.IFormulaTreeNode node = relInfo.ParseNode(chs, 0, chs.Length);
			if (node == null)
			{
				Props.SetErrorBinary(0x17, relInfo.Is2003);
				return;
			}
			node = node.Parse(chs, relInfo);
			if (node == null)
			{
				Props.SetErrorBinary(0x17, relInfo.Is2003);
				return;
			}
			// Token 28 keeps the parsed error value; 250 and 251 continue as references; every
			// other node becomes the 0x17 error.
			switch (node.TokenId)
			{
				case 28:
					Props.SetErrorBinary(((FormulaModel.FormulaNodeError)node).ErrorValue, relInfo.Is2003);
					return;
				case 250:
				case 251:
					break;
				default:
					Props.SetErrorBinary(0x17, relInfo.Is2003);
					return;
			}
			FormulaModel.ExternRefPart part = FormulaModel.ReferenceParser.GetExternPart(node);
			if (part == null)
			{
				Props.SetErrorBinary(0x17, relInfo.Is2003);
				return;
			}
			part = part.Parse(relInfo);
			ExternalSheet refd2 = part.GetExternalSheet(relInfo);
			// Reference comparison: the parsed sheet must point at this exact supporting-book
			// object, or the reference is rejected.
			if (refd2 == null || (object)relInfo.Worksheets.SupbookList[refd2.SupbookIndex] != (object)supData)
			{
				Props.SetErrorBinary(0x17, relInfo.Is2003);
				return;
			}
			FormulaModel.RangeReference rr = FormulaModel.ReferenceParser.GetRangeWithoutExternRef(node, relInfo);
			if (rr == null)
			{
				Props.SetErrorBinary(0x17, relInfo.Is2003);
				return;
			}
			SetRefersTo(rr, refd2, relInfo.Is2003, relInfo.RefMode);
		}
		/// <summary>
		/// Builds the formula from a token stream copied from another workbook: exactly one address
		/// or range token must be present, it must point at the source's own (internal) sheets, and
		/// each sheet is remapped by name to its position in this supporting book.
		/// </summary>
		internal void SetRefersTo(int supbookIndex, FormulaModel.FormulaTokenVisitor visitor, FormulaModel.FormulaBaseRelInfo sourceRelInfo, FormulaModel.FormulaBaseRelInfo destRelInfo)
		{
			if (!visitor.HasToken)
			{
				Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
				return;
			}
			FormulaModel.RangeReference rr = null;
			FormulaModel.RefMode refMode = visitor.CurrentRefMode;
			switch (visitor.Current)
			{
				case 0x3a:
				case 0x5a:
				case 0x7a:
					rr = visitor.ReadAddressWithRef(sourceRelInfo);
					break;
				case 0x3b:
				case 0x5b:
				case 0x7b:
					rr = visitor.ReadRangeWithRef(sourceRelInfo);
					break;
				default:
					Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
					return;
			}
			// Any token left after the reference means the formula is more than one plain
			// reference, so it is rejected.
			if (visitor.HasToken)
			{
				Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
				return;
			}
			ExternalSheet sheet = rr.GetExternalSheet(sourceRelInfo);
			if (sheet.SupbookIndex != sourceRelInfo.GetWorksheets().InternalSupbook && sourceRelInfo.GetWorksheets().SupbookList[sheet.SupbookIndex].Type != SupbookType.Internal)
			{
				Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
				return;
			}
			int firstSheetIndex = sheet.FirstSheet;
			// A first or last sheet value of 0xffff is treated as unusable and rejected.
			if (firstSheetIndex == 0xffff)
			{
				Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
				return;
			}
			firstSheetIndex = supData.GetSheetIndex(sourceRelInfo.GetWorksheets()[firstSheetIndex].Name);
			if (firstSheetIndex < 0)
			{
				Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
				return;
			}
			// Equal first and last sheets give a single-sheet reference, so the last sheet needs
			// no separate lookup.
			if (sheet.FirstSheet == sheet.LastSheet)
			{
				SetRefersTo(rr, new ExternalSheet(supbookIndex, firstSheetIndex, firstSheetIndex), destRelInfo.IsXlsFormat, refMode);
			}
			else
			{
				int lastSheetIndex = sheet.LastSheet;
				if (lastSheetIndex == 0xffff)
				{
					Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
					return;
				}
				lastSheetIndex = supData.GetSheetIndex(sourceRelInfo.GetWorksheets()[lastSheetIndex].Name);
				if (lastSheetIndex < 0)
				{
					Props.SetErrorBinary(0x17, destRelInfo.IsXlsFormat);
					return;
				}
				SetRefersTo(rr, new ExternalSheet(supbookIndex, firstSheetIndex, lastSheetIndex), destRelInfo.IsXlsFormat, refMode);
			}
		}
		/// <summary>
		/// Writes one reference token after the length prefix: token byte, first sheet, last sheet,
		/// then row/column fields, each field as a 2-byte value. A single cell gives 9 token bytes
		/// (1+2+2+2+2) and a range 13, which is the value stored in array[0].
		/// </summary>
		private void SetRefersTo(FormulaModel.RangeReference rr, ExternalSheet es, bool is2003, FormulaModel.RefMode refMode)
		{
			if (rr.IsSingle)
			{
				// Rows above 0xffff cannot fit the 2-byte field.
				if (rr.StartRow > 0xffff)
				{
					Props.SetErrorBinary(0x17, is2003);
					return;
				}
				int y = is2003 ? 2 : 4;
				byte[] array = new byte[y + 9];
				Props.BinaryFormula = array;
				array[0] = 9;
				array[y] = (byte)(0x1a | ((int)refMode));
				PalConvertUtil.ToBytes(array, y + 1, (short)es.FirstSheet);
				PalConvertUtil.ToBytes(array, y + 3, (short)es.LastSheet);
				PalConvertUtil.ToBytes(array, y + 5, (short)rr.StartRow);
				PalConvertUtil.ToBytes(array, y + 7, (short)rr.StartColumnWithFlag);
			}
			else
			{
				// A range ending at row 0xfffff is accepted only when it starts at row 0; the cast
				// then writes (short)0xfffff, which is -1, i.e. FF FF.
				if (rr.StartRow > 0xffff || (rr.EndRow > 0xffff && (rr.EndRow != 0xfffff || rr.StartRow != 0)))
				{
					Props.SetErrorBinary(0x17, is2003);
					return;
				}
				int y = is2003 ? 2 : 4;
				byte[] array = new byte[y + 13];
				Props.BinaryFormula = array;
				array[0] = 13;
				array[y] = ((byte)(0x1b | ((int)refMode)));
				PalConvertUtil.ToBytes(array, y + 1, (short)es.FirstSheet);
				PalConvertUtil.ToBytes(array, y + 3, (short)es.LastSheet);
				PalConvertUtil.ToBytes(array, y + 5, (short)rr.StartRow);
				PalConvertUtil.ToBytes(array, y + 7, (short)rr.EndRow);
				PalConvertUtil.ToBytes(array, y + 9, (short)rr.StartColumnWithFlag);
				PalConvertUtil.ToBytes(array, y + 11, (short)rr.EndColumnWithFlag);
			}
			// A reference with a relative part depends on where it is evaluated, so no cached
			// result is kept; an absolute one is cached with its sheet attached.
			if (rr.HasRelativeDimension)
			{
				Props.CachedResult = null;
			}
			else
			{
				Props.CachedResult = new FormulaModel.FormulaCalcNodeReference(refMode, rr.DeriveInstance(es));
			}
		}
		internal FormulaModel.IFormulaCalcNode GetReference(FormulaModel.FormulaBaseRelInfo relInfo)
		{
			return GetReference(Props.BinaryFormula, relInfo, supData.FindSupbookIndex(relInfo.GetWorksheets().SupbookList));
		}
		internal FormulaModel.IFormulaCalcNode GetReference(FormulaModel.FormulaBaseRelInfo relInfo, int supbookIndex)
		{
			return GetReference(Props.BinaryFormula, relInfo, supbookIndex);
		}
		/// <summary>
		/// Decodes the stored token: after the prefix, byte 0 is the token id, bytes 1-2 and 3-4
		/// the first and last sheet, and the cell fields start at offset 4. Null or too-short data
		/// yields the name error.
		/// </summary>
		internal static FormulaModel.IFormulaCalcNode GetReference(byte[] data, FormulaModel.FormulaBaseRelInfo relInfo, int supbookIndex)
		{
			int curIndex = relInfo.IsXlsFormat ? 2 : 4;
			if (data == null || data.Length <= curIndex)
			{
				return FormulaModel.FormulaNodeError.NameInstance;
			}
			switch (data[curIndex])
			{
				// Single-cell ids: the visitor reads the 5 bytes from offset 4 to 9 as an address
				// relative to the base cell.
				case 58:
				case 90:
				case 122:
					{
						FormulaModel.FormulaTokenVisitor2003 visitor = new FormulaModel.FormulaTokenVisitor2003();
						visitor.ResetFormula(data, curIndex + 4, curIndex + 9);
						FormulaModel.RangeReference rrr = visitor.ReadAddressB(relInfo.BaseRow, relInfo.BaseColumn);
						int firstIndex = BitConverter.ToUInt16(data, curIndex + 1);
						int lastIndex = BitConverter.ToUInt16(data, curIndex + 3);
						// When a matching extern-sheet entry exists, non-calculation callers get
						// its index and calculation callers get the entry itself; otherwise a new
						// ExternalSheet is built from the raw values.
						int index = relInfo.GetWorksheets().ExternSheets.FindIndex(supbookIndex, firstIndex, lastIndex, false);
						if (index > -1)
						{
							if (relInfo.InfoType != FormulaModel.FormulaRelInfoType.Calculate)
							{
								return new FormulaModel.FormulaCalcNodeReference(
									FormulaModel.FormulaNodeValueUtil.ToRefMode(data[curIndex]),
									rrr.DeriveInstance(index));
							}
							return new FormulaModel.FormulaCalcNodeReference(
								FormulaModel.FormulaNodeValueUtil.ToRefMode(data[curIndex]),
								rrr.DeriveInstance(relInfo.GetWorksheets().ExternSheets[index]));
						}
						return new FormulaModel.FormulaCalcNodeReference(
							FormulaModel.FormulaNodeValueUtil.ToRefMode(data[curIndex]),
							rrr.DeriveInstance(new ExternalSheet(supbookIndex, firstIndex, lastIndex)));
					}
				// Range ids: 9 bytes from offset 4 to 13 are read and normalized with ToValid
				// before the sheet lookup, which follows the same rules as the single-cell case.
				case 59:
				case 91:
				case 123:
					{
						FormulaModel.FormulaTokenVisitor2003 visitor = new FormulaModel.FormulaTokenVisitor2003();
						visitor.ResetFormula(data, curIndex + 4, curIndex + 13);
						FormulaModel.RangeReference rrr = visitor.ReadRangeB(relInfo.BaseRow, relInfo.BaseColumn).ToValid();
						int firstIndex = BitConverter.ToUInt16(data, curIndex + 1);
						int lastIndex = BitConverter.ToUInt16(data, curIndex + 3);
						int index = relInfo.GetWorksheets().ExternSheets.FindIndex(supbookIndex, firstIndex, lastIndex, false);
						if (index > -1)
						{
							if (relInfo.InfoType != FormulaModel.FormulaRelInfoType.Calculate)
							{
								return new FormulaModel.FormulaCalcNodeReference(FormulaModel.FormulaNodeValueUtil.ToRefMode(data[curIndex]), rrr.DeriveInstance(index));
							}
							return new FormulaModel.FormulaCalcNodeReference(FormulaModel.FormulaNodeValueUtil.ToRefMode(data[curIndex]), rrr.DeriveInstance(relInfo.GetWorksheets().ExternSheets[index]));
						}
						return new FormulaModel.FormulaCalcNodeReference(FormulaModel.FormulaNodeValueUtil.ToRefMode(data[curIndex]), rrr.DeriveInstance(new ExternalSheet(supbookIndex, firstIndex, lastIndex)));
					}
				// Error token: the next byte is the error value.
				case 28:
					return FormulaModel.FormulaNodeError.GetInstance(data[curIndex + 1]);
				case 60:
				case 61:
				case 92:
				case 93:
				case 124:
				case 125:
					return FormulaModel.FormulaNodeError.RefInstance;
				default:
					return FormulaModel.FormulaNodeError.NameInstance;
			}
		}

		/// <summary>
		/// The low 16 bits of Option; the setter clears those bits and then ORs in the new value,
		/// keeping the high 16 bits.
		/// </summary>
		internal ushort Grbit
		{
			get
			{
				return (ushort)(Props.Option & 0xFFFF);
			}
			set
			{
				Props.Option &= unchecked((int)(0XFFFF0000));
				Props.Option |= (value);
			}
		}

		/// <summary>
		/// Another view of BinaryFormula; both names read and write the same array.
		/// </summary>
		internal byte[] AdditionalData
		{
			get
			{
				return Props.BinaryFormula;
			}
			set
			{
				Props.BinaryFormula = value;
			}
		}

		/// <summary>
		/// Whether Name is built-in name
		/// </summary>
		internal bool IsBuiltIn
		{
			get
			{
				return Props.GetFlag(1);
			}
			set
			{
				Props.SetFlag(1, value);
			}
		}


		internal bool IsAdvise
		{
			get
			{
				return Props.GetFlag(2);
			}
			set
			{
				Props.SetFlag(2, value);
			}
		}
		internal bool IsPreferPic
		{
			get
			{
				return Props.GetFlag(4);
			}
			set
			{
				Props.SetFlag(4, value);
			}
		}
		internal bool IsDDEOle
		{
			get
			{
				return Props.GetFlag(8);
			}
			set
			{
				Props.SetFlag(8, value);
			}
		}

		internal bool IsOleLink
		{
			get
			{
				return Props.GetFlag(0x10);
			}
			set
			{
				// Setting true also clears the 0x8 bit that IsDDEOle reads; setting false clears
				// only 0x10.
				if (value)
				{
					Props.Option &= unchecked((int)(0xFFFFFFF7));
					Props.Option |= (0x10);
				}
				else
				{
					Props.Option &= unchecked((int)(0xffffffef));
				}
			}
		}


		/// <summary>
		/// Stores a 2-byte token body behind the length prefix; its first byte is token 28, so
		/// GetReference returns the error instance for the second byte.
		/// </summary>
		internal void SetInternalAddIn(string functionName, bool is2007)
		{
			Props.Name = functionName;
			if (is2007)
			{
				Props.BinaryFormula = new byte[]{
					0x02, 0x00, 0x00, 0x00, 
					0x1C, 0x1D
				};
			}
			else
			{
				Props.BinaryFormula = new byte[]{0x02, 0x00, 0x1C, 0x1D};
			}
		}
	}
}
