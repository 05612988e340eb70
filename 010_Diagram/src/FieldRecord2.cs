using System;
using Aspose.Diagram;

internal sealed class FieldRecord2 : FormulaRecordReader
{
	private Field field;
	private byte[] data;
	private LocalizedNameCollection localizedNames;
	private DocumentContext2 document;
	public FieldRecord2(DocumentContext2 document, Field field, BlockSegment record, LocalizedNameCollection localizedNames)
		: base(document, record.GetData(), field.adrx(), 54)
	{
		this.field = field;
		data = record.GetData();
		this.document = document;
		this.localizedNames = localizedNames;
	}
	protected override void OnEndRead()
	{
		// Blocks shorter than 54 bytes have no mask at offset 52, so no formula is resolved for
		// them.
		if (data.Length < 54)
		{
			return;
		}
		int cellMask = BinaryConverter.ReadInt16(data, 52);
		// If there is no master shape or it has no fields, null is passed as the master formula
		// for every cell.
		Field masterField = (GetMasterShape() == null || GetMasterShape().Fields == null) ? null : GetMasterShape().Fields.adsc(field.IX);
		// Each call pairs a cell index with its mask bit, 1 << index. For example, index 10
		// (ObjectKind) pairs with 1024. Indices 8 and 9 are not resolved here.
		ResolveUnitFormula(field.Value.Ufev, (masterField == null) ? null : masterField.Value.Ufev, 0, cellMask, 1);
		ResolveUnitFormula(field.EditMode.Ufe, (masterField == null) ? null : masterField.EditMode.Ufe, 1, cellMask, 2);
		ResolveUnitFormula(field.Format.Ufev, (masterField == null) ? null : masterField.Format.Ufev, 2, cellMask, 4);
		ResolveUnitFormula(field.Type.Ufe, (masterField == null) ? null : masterField.Type.Ufe, 3, cellMask, 8);
		ResolveUnitFormula(field.UICat.Ufe, (masterField == null) ? null : masterField.UICat.Ufe, 4, cellMask, 16);
		ResolveUnitFormula(field.UICod.Ufe, (masterField == null) ? null : masterField.UICod.Ufe, 5, cellMask, 32);
		ResolveUnitFormula(field.UIFmt.Ufe, (masterField == null) ? null : masterField.UIFmt.Ufe, 6, cellMask, 64);
		ResolveUnitFormula(field.Calendar.Ufe, (masterField == null) ? null : masterField.Calendar.Ufe, 7, cellMask, 128);
		ResolveUnitFormula(field.ObjectKind.Ufe, (masterField == null) ? null : masterField.ObjectKind.Ufe, 10, cellMask, 1024);
	}
	protected override void __n7fb7938691605ba2e77dbec2()
	{
		this.ReadValueCell();
		this.ReadEditModeCell();
		this.ReadFormatCell();
		this.ReadTypeCell();
		this.ReadUICatCell();
		this.ReadUICodCell();
		this.ReadUIFmtCell();
		this.ReadCalendarCell();
		// The ObjectKind byte at offset 46 is read only when the block is longer than 46 bytes.
		// Shorter blocks leave the existing value in place.
		if (data.Length > 46)
		{
			this.ReadObjectKindCell();
		}
	}
	private void ReadValueCell()
	{
		// The Value cell is parsed by a UnitValueRecord over the same byte array, with the Format
		// cell read the same way. The other cells are single bytes or raw values.
		new UnitValueRecord(document, field.Value, field.adrx(), data, localizedNames, 8, 0, 54).ProcessMode(default(ExecutionMode));
	}
	private void ReadEditModeCell()
	{
		ReadRawValue(field.EditMode, 16);
	}
	private void ReadFormatCell()
	{
		new UnitValueRecord(document, field.Format, field.adrx(), data, localizedNames, 18, 2, 54).ProcessMode(default(ExecutionMode));
	}
	private void ReadTypeCell()
	{
		// The byte is cast straight to the enum, so any byte value is stored without a range
		// check.
		field.Type.Value = (TypeFieldValue)data[26];
	}
	private void ReadUICatCell()
	{
		ReadRawValue(field.UICat, 28);
	}
	private void ReadUICodCell()
	{
		ReadRawValue(field.UICod, 29);
	}
	private void ReadUIFmtCell()
	{
		ReadRawValue(field.UIFmt, 30);
	}
	private void ReadCalendarCell()
	{
		field.Calendar.Value = (CalendarValue)data[31];
	}
	private void ReadObjectKindCell()
	{
		field.ObjectKind.Value = (ObjectKindValue)data[46];
	}
}
