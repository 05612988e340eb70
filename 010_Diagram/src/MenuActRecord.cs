/*
 * Fills an Act from the bytes of a BlockSegment at fixed offsets and resolves its formulas against
 * the Act with the same ID in the master shape. The ID and names come from the segment header and
 * the StyleCollection2 lookup, and four boolean cells share one flag byte.
 */
using System;
using Aspose.Diagram;

internal sealed class MenuActRecord : FormulaRecordReader
{
	private Act act;
	private byte[] data;
	private BlockSegment segment;
	private StyleCollection2 names;

	public MenuActRecord(DocumentContext2 context, Act act, BlockSegment segment, LocalizedNameCollection localizedNames, StyleCollection2 names) : base(context, segment.GetData(), act.acrx(), 57, localizedNames)
	{
		this.act = act;
		this.segment = segment;
		this.data = segment.GetData();
		this.names = names;
	}

	protected override void OnEndRead()
	{
		// Records under 55 bytes lack the flag word at 53, so no formula is resolved.
		if (data.Length < 55)
		{
			return;
		}
		// A 16-bit flag word at offset 53; bits 1, 8 and 16 through 512 select which formulas are resolved.
		int flags = BinaryConverter.ReadInt16(data, 53);
		// The master stays null when there is no master shape or it has no Acts, and each resolve
		// call then gets null for the master formula.
		Act master = GetMasterShape() == null || GetMasterShape().Acts == null ? null : GetMasterShape().Acts.GetAct(act.ID);
		ResolveUnitFormula(act.Checked.Ufe, master == null ? null : master.Checked.Ufe, 4, flags, 16);
		ResolveUnitFormula(act.Disabled.Ufe, master == null ? null : master.Disabled.Ufe, 5, flags, 32);
		ResolveUnitFormula(act.ReadOnly.Ufe, master == null ? null : master.ReadOnly.Ufe, 6, flags, 64);
		ResolveUnitFormula(act.Invisible.Ufe, master == null ? null : master.Invisible.Ufe, 7, flags, 128);
		ResolveUnitFormula(act.BeginGroup.Ufe, master == null ? null : master.BeginGroup.Ufe, 8, flags, 256);
		ResolveUnitFormula(act.FlyoutChild.Ufe, master == null ? null : master.FlyoutChild.Ufe, 9, flags, 512);
		// Menu and Action use their own bits, 1 and 8.
		ResolveUnitFormula(act.Menu.Ufe, master == null ? null : master.Menu.Ufe, 0, flags, 1);
		ResolveUnitFormula(act.Action.Ufe, master == null ? null : master.Action.Ufe, 3, flags, 8);
		ResolveUnitReference(act.TagName.Ufev, 14);
		ResolveUnitReference(act.ButtonFace.Ufev, 15);
		ResolveUnitReference(act.SortKey.Ufev, 16);
	}

	protected override void __n7fb7938691605ba2e77dbec2()
	{
		ReadId();
		ReadMenu();
		ReadAction();
		ReadChecked();
		ReadDisabled();
		ReadReadOnly();
		ReadInvisible();
		ReadBeginGroup();
		ReadTagName();
		// Records of 32 bytes or fewer stop after TagName, so ButtonFace, SortKey and FlyoutChild
		// keep their prior values.
		if (data.Length > 32)
		{
			ReadButtonFace();
			ReadSortKey();
			ReadFlyoutChild();
		}
	}

	private void ReadId()
	{
		act.ID = segment.GetHeader().vba();
		EntryData entry = names.FindById((long)segment.GetHeader().vba());
		if (entry != null)
		{
			act.Name = entry.GetName();
			act.NameU = entry.GetValue();
		}
	}

	private void ReadMenu()
	{
		ReadValue(act.Menu, 0, 0);
	}

	private void ReadAction()
	{
		// Offset 12 feeds Action.Ufe and offset 13 the value. With a BOOL unit the value is
		// rounded to a whole number: 0.7 becomes 1, and 0.5 becomes 0 under midpoint-to-even
		// rounding.
		ReadValue(act.Action.Ufe, 12);
		ReadValue(act.Action, 13);
		if (act.Action.Ufe.Unit == MeasureConst.BOOL)
		{
			act.Action.Value = Math.Round(act.Action.Value, 0);
		}
	}

	private void ReadChecked()
	{
		ReadValue(act.Checked, 21);
	}

	private void ReadDisabled()
	{
		ReadValue(act.Disabled, 22);
	}

	private void ReadReadOnly()
	{
		// Byte 23 holds inverted flags, where a clear bit means True: 1 is ReadOnly, 2 Invisible,
		// 4 BeginGroup and 8 FlyoutChild. For example, 0x05 gives ReadOnly False, Invisible True
		// and BeginGroup False.
		int flags = data[23];
		act.ReadOnly.Value = (flags & 1) == 0 ? BOOL.True : BOOL.False;
	}

	private void ReadInvisible()
	{
		int flags = data[23];
		act.Invisible.Value = (flags & 2) == 0 ? BOOL.True : BOOL.False;
	}

	private void ReadBeginGroup()
	{
		int flags = data[23];
		act.BeginGroup.Value = (flags & 4) == 0 ? BOOL.True : BOOL.False;
	}

	private void ReadTagName()
	{
		ReadValue(act.TagName, 24, 14);
	}

	private void ReadButtonFace()
	{
		ReadValue(act.ButtonFace, 28, 15);
	}

	private void ReadSortKey()
	{
		ReadValue(act.SortKey, 32, 16);
	}

	private void ReadFlyoutChild()
	{
		int flags = data[23];
		act.FlyoutChild.Value = (flags & 8) == 0 ? BOOL.True : BOOL.False;
	}
}
