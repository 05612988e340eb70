/*
 * Builds table-style structured references for formulas and writes them into a FrameBuffer as
 * bytes. StructuredReference2 is an abstract node with three nested kinds, which callers create
 * through its static factories. ReduceTo runs a sizing pass (Resolve), writes the frame header,
 * then runs a writing pass (ReduceWith) that fills the payload. AreaMask gathers row-area bits
 * through IsValidArea and drives both the encoded bytes and the text that AppendTo produces.
 * Alongside it sit a record that packs an index list as 16-bit values, a fixed set of named table
 * areas with layout rules, and a reader for a descriptor's row bounds and column spec.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Cells.Tables;

internal abstract class StructuredReference2 : VisitableNode2
{
	/// <summary>
	/// Index returns this value, FromIndex merges nonzero indices into it and Reset clears it; when
	/// it is nonzero, Resolve and ReduceWith both write it to the frame before the reference body.
	/// </summary>
	internal int RowFlags;
	/// <summary>
	/// Area bits are OR-ed in by IsValidArea and never cleared here. ReduceWith shifts them left by
	/// two, and AppendTo switches on the combined value.
	/// </summary>
	protected byte AreaMask;

	public abstract bool Parse(char[] chars, CellRefToken token);

	protected abstract void Emit(FormulaParser3 parser, FrameBuffer frame);

	protected StructuredReference2()
	{
	}

	public static StructuredReference2 ForTable(ListObject table)
	{
		return new TableReference(table);
	}

	public static StructuredReference2 ForColumn(RefFactory factory, CellRefToken token)
	{
		return new NamedColumnReference(factory, token);
	}

	public static StructuredReference2 ForThisRow()
	{
		return new ThisRowReference();
	}

	[SpecialName]
	public override byte PeekByte()
	{
		return 247;
	}

	[SpecialName]
	public override ValueKind6 Peek()
	{
		return ValueKind6.Reference;
	}

	[SpecialName]
	public override int Index()
	{
		return RowFlags;
	}

	/// <summary>
	/// An index of zero leaves RowFlags unchanged; either way the same node is returned so calls
	/// can be chained.
	/// </summary>
	public override Token2 FromIndex(int i)
	{
		if (i != 0)
		{
			RowFlags = BitOps.CombineIndex(RowFlags, i);
		}
		return this;
	}

	public override Token2 Reset()
	{
		RowFlags = 0;
		return this;
	}

	/// <summary>
	/// The OR is kept even when the result is rejected, so later calls see the combined bits.
	/// Accepted values are 0, each single bit, 6 (2|4) and 12 (4|8). For example, 2 then 4 gives 6
	/// and returns true, while 1 then 2 gives 3 and returns false.
	/// </summary>
	public bool IsValidArea(byte value)
	{
		AreaMask |= value;
		switch (AreaMask)
		{
			case 0:
			case 1:
			case 2:
			case 4:
			case 6:
			case 8:
			case 12:
			case 16:
			return true;
		}
		return false;
	}

	public bool HasItemFlag()
	{
		return (AreaMask & 16) != 0;
	}

	/// <summary>
	/// Resolve must run before WriteFrameHeader so the payload size is counted. The length is read
	/// from PreviousSize before ReduceWith writes the body, and the result wraps the buffer from
	/// offset 0 up to that length.
	/// </summary>
	public override FormulaValue2 ReduceTo(char[] chars, FormulaParser3 parser)
	{
		FrameBuffer frame = new FrameBuffer();
		Token2 token = Resolve(chars, parser, frame);
		frame.WriteFrameHeader(parser, true);
		int length = frame.PreviousSize;
		token.ReduceWith(chars, parser, frame);
		return new BitFieldHelper(frame.Buffer, 0, length);
	}

	public virtual byte GetSubType()
	{
		return 0;
	}

	protected virtual bool HasAllRows()
	{
		return false;
	}

	protected virtual bool HasSingleRow()
	{
		return false;
	}

	protected virtual int GetDataLength()
	{
		return -1;
	}

	protected virtual short GetFirstColumn()
	{
		return 0;
	}

	protected virtual short GetLastColumn()
	{
		return 0;
	}

	/// <summary>
	/// In the sizing pass the reference adds a fixed 14 to PayloadSize, whatever its subtype or
	/// area.
	/// </summary>
	public override Token2 Resolve(char[] chars, FormulaParser3 parser, FrameBuffer frame)
	{
		if (RowFlags != 0)
		{
			BitOps.WriteIndex(RowFlags, frame);
		}
		frame.PayloadSize += 14;
		return this;
	}

	public override Token2 ReduceWith(char[] chars, FormulaParser3 parser, FrameBuffer frame)
	{
		if (RowFlags != 0)
		{
			BitOps.WriteIndex(RowFlags, frame, 0);
		}
		// Two fixed marker bytes come first, then the subclass's own bytes from Emit.
		frame.Buffer[frame.PayloadSize++] = 24;
		frame.Buffer[frame.PayloadSize++] = 25;
		Emit(parser, frame);
		// The area bits sit above the two low bits that hold the subtype. For example, AreaMask 4
		// with subtype 2 gives 16|2 = 18.
		frame.Buffer[frame.PayloadSize++] = (byte)(AreaMask << 2 | GetSubType());
		// The flag byte sets 32 for a single row and 16 for all rows, plus 4 in Value context or 8
		// in Array context. A single-row reference parsed as Array therefore gives 40.
		byte b;
		if (HasSingleRow())
		{
			b = 32;
		}
		else
		{
			b = 0;
		}
		if (HasAllRows())
		{
			b |= 16;
		}
		if (parser.parseFlags == ValueKind6.Value)
		{
			b |= 4;
		}
		else if (parser.parseFlags == ValueKind6.Array)
		{
			b |= 8;
		}
		frame.Buffer[frame.PayloadSize++] = b;
		frame.PayloadSize += ValueConverter.WriteInt32(frame.Buffer, frame.PayloadSize, GetDataLength());
		// Column indices are written only when neither row flag is set and the subtype is nonzero.
		// Subtype 2 writes the first and last column, and any other nonzero subtype writes the
		// first column twice.
		if (!HasAllRows() && !HasSingleRow())
		{
			byte b2 = GetSubType();
			if (b2 != 0)
			{
				ValueConverter.WriteInt16(frame.Buffer, frame.PayloadSize, GetFirstColumn());
				ValueConverter.WriteInt16(frame.Buffer, frame.PayloadSize + 2, (b2 == 2) ? GetLastColumn() : GetFirstColumn());
			}
		}
		// The four column bytes are skipped whether or not they were just written, so the layout
		// stays fixed.
		frame.PayloadSize += 4;
		return this;
	}

	/// <summary>
	/// A null parser makes AppendTo skip every forceTableRowType branch and use only the fixed
	/// strings.
	/// </summary>
	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		AppendTo(stringBuilder, null);
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Each single-area case picks between two strings by whether the subtype is below 1. When the
	/// parser forces row types, the localized area name from the globalization settings is wrapped
	/// in table strings instead. Mask 16 ignores the parser, and masks not listed (such as 0)
	/// append nothing.
	/// </summary>
	protected void AppendTo(StringBuilder string_0, FormulaParser3 parser)
	{
		switch (AreaMask)
		{
			case 1:
				if (GetSubType() < 1)
				{
					if (parser != null && parser.forceTableRowType)
					{
						string_0.Append(StringTable.Get(-301460063));
						string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfAll());
						string_0.Append(']');
						return;
					}
					string_0.Append(StringTable.Get(-301460072));
					return;
				}
				if (parser != null && parser.forceTableRowType)
				{
					string_0.Append(StringTable.Get(-301460085));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfAll());
					string_0.Append(StringTable.Get(-301460095));
					return;
				}
				string_0.Append(StringTable.Get(-301459969));
				return;
			case 2:
				if (GetSubType() < 1)
				{
					if (parser != null && parser.forceTableRowType)
					{
						string_0.Append(StringTable.Get(-301460063));
						string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
						string_0.Append(']');
						return;
					}
					string_0.Append(StringTable.Get(-301459985));
					return;
				}
				if (parser != null && parser.forceTableRowType)
				{
					string_0.Append(StringTable.Get(-301460085));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
					string_0.Append(StringTable.Get(-301460095));
					return;
				}
				string_0.Append(StringTable.Get(-301460002));
				return;
			case 4:
				if (GetSubType() < 1)
				{
					if (parser != null && parser.forceTableRowType)
					{
						string_0.Append(StringTable.Get(-301460063));
						string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfData());
						string_0.Append(']');
						return;
					}
					string_0.Append(StringTable.Get(-301460030));
					return;
				}
				if (parser != null && parser.forceTableRowType)
				{
					string_0.Append(StringTable.Get(-301460085));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfData());
					string_0.Append(StringTable.Get(-301460095));
					return;
				}
				string_0.Append(StringTable.Get(-301460164));
				return;
			case 8:
				if (GetSubType() < 1)
				{
					if (parser != null && parser.forceTableRowType)
					{
						string_0.Append(StringTable.Get(-301460063));
						string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
						string_0.Append(']');
						return;
					}
					string_0.Append(StringTable.Get(-301460189));
					return;
				}
				if (parser != null && parser.forceTableRowType)
				{
					string_0.Append(StringTable.Get(-301460085));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
					string_0.Append(StringTable.Get(-301460095));
					return;
				}
				string_0.Append(StringTable.Get(-301460205));
				return;
			case 6:
				if (parser != null && parser.forceTableRowType)
				{
					string_0.Append(StringTable.Get(-301460085));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
					string_0.Append(StringTable.Get(-301460224));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfData());
					string_0.Append((GetSubType() < 1) ? StringTable.Get(-301460054) : StringTable.Get(-301460095));
					return;
				}
				string_0.Append((GetSubType() < 1) ? StringTable.Get(-301435507) : StringTable.Get(-301435487));
				return;
			case 12:
				if (parser != null && parser.forceTableRowType)
				{
					string_0.Append(StringTable.Get(-301460085));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfData());
					string_0.Append(StringTable.Get(-301460224));
					string_0.Append(parser.workbookCalculation.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
					string_0.Append((GetSubType() < 1) ? StringTable.Get(-301460054) : StringTable.Get(-301460095));
					return;
				}
				string_0.Append((GetSubType() < 1) ? StringTable.Get(-301435433) : StringTable.Get(-301435414));
				return;
			case 16:
				string_0.Append((GetSubType() < 1) ? StringTable.Get(-301435477) : StringTable.Get(-301435459));
				return;
		}
	}

	/// <summary>
	/// Holds the factory and column token passed to ForColumn.
	/// </summary>
	private sealed class NamedColumnReference : StructuredReference2
	{
		private readonly CellRefToken columnToken;
		private RefFactory refFactory;
		private CellRefToken firstToken;
		private CellRefToken lastToken;

		internal NamedColumnReference(RefFactory factory, CellRefToken token)
		{
			refFactory = factory;
			columnToken = token;
		}
	}

	private sealed class ThisRowReference : StructuredReference2
	{
		public ThisRowReference()
		{
		}
	}

	private sealed class TableReference : StructuredReference2
	{
		internal ListObject Table;
		/// <summary>
		/// Column indices start at -1.
		/// </summary>
		internal short FirstColumnIndex = -1;
		internal short LastColumnIndex = -1;

		internal TableReference(ListObject table)
		{
			Table = table;
		}
	}
}

internal sealed class ShortArrayRecord : TaggedBlock
{
	/// <summary>
	/// Gets tag 245 and a size of two bytes per entry; three entries give size 6. Each entry is
	/// narrowed by Int32ToInt16 and copied in BitConverter's machine byte order.
	/// </summary>
	internal ShortArrayRecord(IndexList list)
	{
		SetTag(245);
		int num = 2 * list.Count();
		SetSize((short)num);
		Data = new byte[GetSize()];
		int dstOffset = 0;
		for (int i = 0; i < list.Count(); i++)
		{
			Array.Copy(BitConverter.GetBytes(ValueConverter.Int32ToInt16(list[i])), 0, Data, dstOffset, 2);
			dstOffset += 2;
		}
	}
}

/// <summary>
/// Six static instances each pair a display name with a layout rule. The offset and width queries
/// all delegate to that rule.
/// </summary>
internal sealed class TableArea : Endpoint, CipherParameters
{
	private readonly string name;
	private readonly BitPackerContext rule;

	private TableArea(string name, BitPackerContext rule)
	{
		this.name = name;
		this.rule = rule;
	}

	public static readonly TableArea AllRows = new TableArea(StringTable.Get(-301613655), new AllRowsLayout());
	public static readonly TableArea HeaderRows = new TableArea(StringTable.Get(-301613668), new DefaultRecordLayout());
	public static readonly TableArea DataRows = new TableArea(StringTable.Get(-301613689), new SpecRecord());
	public static readonly TableArea TotalRows = new TableArea(StringTable.Get(-301613590), new TotalRowsLayout());
	public static readonly TableArea ThisRow = new TableArea(StringTable.Get(-301613604), new WideSheetFormat());
	public static readonly TableArea ColumnArea = new TableArea(StringTable.Get(-301613630), new StreamFactory2());

	public string GetDisplayName()
	{
		return name;
	}

	internal BitPackerContext GetRule()
	{
		return rule;
	}

	internal int GetStartOffset()
	{
		return GetRule().GetStartOffset();
	}

	internal int GetEndOffset()
	{
		return GetRule().GetEndOffset();
	}

	/// <summary>
	/// The rule's byte width times 8; a width of 2 gives 16 bits.
	/// </summary>
	public int GetBitWidth()
	{
		return GetRule().GetByteWidth() * 8;
	}
}

internal sealed class TableDescriptor
{
	internal uint RowStart;
	internal uint RowEnd;
	internal HeaderInfo ColumnSpec;

	public TableDescriptor()
	{
	}

	/// <summary>
	/// Reads child elements until one of kind 0 ends the element. Kind 1 sets RowEnd, kind 2 sets
	/// RowStart and kind 3 deserializes the column spec. Any other kind is skipped using its
	/// payload, and a repeated kind overwrites the earlier value.
	/// </summary>
	internal void ReadFrom(RecordReader4 reader)
	{
		reader.OpenElement();
		while (true)
		{
			ParseToken token = reader.ReadElement();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				RowEnd = reader.ReadUInt32();
				continue;
			case 2:
				RowStart = reader.ReadUInt32();
				continue;
			case 3:
				ColumnSpec = HeaderInfo.Deserialize(reader);
				continue;
			}
			reader.SkipElement(token.Payload);
		}
	}
}
