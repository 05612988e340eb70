/*
 * Decodes a control record's byte block into a Control's cells, then resolves each cell's unit
 * against the matching control of the master shape. ReadFields sets IX and ID from the record
 * header and reads the fields at fixed offsets. OnEndRead reads a flag byte and passes one bit of
 * it to each resolution call.
 */
using Aspose.Diagram;

internal class ControlRecordReader : FormulaRecordReader
{
	private Control m_control;
	private byte[] m_data;
	private BlockSegment m_block;

	public ControlRecordReader(DocumentContext2 context, Control control, BlockSegment block, LocalizedNameCollection names, int version)
		: base(context, block.GetData(), control.GetCellList(), version, names)
	{
		m_control = control;
		m_block = block;
		// Holds the same bytes handed to the base reader, so the offsets used below index the same
		// record.
		m_data = block.GetData();
	}

	public BlockSegment GetRecord()
	{
		return m_block;
	}

	public Control GetControl()
	{
		return m_control;
	}

	protected override void OnEndRead()
	{
		// The flag byte sits at offset 45, so a record shorter than 46 bytes skips unit resolution
		// entirely.
		if (m_data.Length < 46)
			return;

		int flags = m_data[45];
		Control baseControl = FindBaseControl();
		// Each call pairs a cell's unit with the base control's matching unit (null when there is
		// no master control), a slot number and a bit mask. The masks double from 1 for X up to
		// 128 for Prompt, so flags 0x05 selects the bits for X and XDyn. The slots run 0 to 6,
		// then 8 for Prompt.
		ResolveUnitFormula(m_control.X.Ufe, baseControl == null ? null : baseControl.X.Ufe, 0, flags, 1);
		ResolveUnitFormula(m_control.Y.Ufe, baseControl == null ? null : baseControl.Y.Ufe, 1, flags, 2);
		ResolveUnitFormula(m_control.XDyn.Ufe, baseControl == null ? null : baseControl.XDyn.Ufe, 2, flags, 4);
		ResolveUnitFormula(m_control.YDyn.Ufe, baseControl == null ? null : baseControl.YDyn.Ufe, 3, flags, 8);
		ResolveUnitFormula(m_control.XCon.Ufe, baseControl == null ? null : baseControl.XCon.Ufe, 4, flags, 16);
		ResolveUnitFormula(m_control.YCon.Ufe, baseControl == null ? null : baseControl.YCon.Ufe, 5, flags, 32);
		ResolveUnitFormula(m_control.CanGlue.Ufe, baseControl == null ? null : baseControl.CanGlue.Ufe, 6, flags, 64);
		ResolveUnitFormula(m_control.Prompt.Ufev, baseControl == null ? null : baseControl.Prompt.Ufev, 8, flags, 128);
	}

	protected override void ReadFields()
	{
		AssignIdentifiers();
		ReadX();
		ReadY();
		ReadXDyn();
		ReadYDyn();
		ReadXCon();
		ReadYCon();
		ReadCanGlue();
		// Prompt starts at offset 40, so it is read only when the block is longer than 41 bytes.
		if (GetData().Length > 41)
			ReadPrompt();
	}

	protected virtual Control FindBaseControl()
	{
		// Looks up the master shape's control that has the same IX. The result is null when there
		// is no master shape or it has no control collection.
		Control control = GetMasterShape() == null || GetMasterShape().Controls == null ? null : GetMasterShape().Controls.GetControl(m_control.IX);
		return control;
	}

	protected virtual void AssignIdentifiers()
	{
		// IX and ID both take the header's index.
		GetControl().IX = GetRecord().GetHeader().GetIndex();
		GetControl().ID = GetRecord().GetHeader().GetIndex();
	}

	private void ReadX()
	{
		// Numeric fields are 9 bytes apart: the unit byte comes first, then the value. The units
		// sit at 0, 9, 18 and 27, and the values at 1, 10, 19 and 28.
		ReadValue(GetControl().X.Ufe, 0);
		ReadValue(GetControl().X, 1);
	}

	private void ReadY()
	{
		ReadValue(GetControl().Y.Ufe, 9);
		ReadValue(GetControl().Y, 10);
	}

	private void ReadXDyn()
	{
		ReadValue(GetControl().XDyn.Ufe, 18);
		ReadValue(GetControl().XDyn, 19);
	}

	private void ReadYDyn()
	{
		ReadValue(GetControl().YDyn.Ufe, 27);
		ReadValue(GetControl().YDyn, 28);
	}

	private void ReadXCon()
	{
		// XCon and YCon are single raw bytes at offsets 36 and 37, cast straight to ConValue
		// without a range check.
		GetControl().XCon.Value = (ConValue)m_data[36];
	}

	private void ReadYCon()
	{
		GetControl().YCon.Value = (ConValue)m_data[37];
	}

	private void ReadCanGlue()
	{
		ReadValue(GetControl().CanGlue, 38);
	}

	private void ReadPrompt()
	{
		ReadValue(GetControl().Prompt, 40, 8);
	}
}
