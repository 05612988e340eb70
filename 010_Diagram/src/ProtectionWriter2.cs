/*
 * Writes a Protection object's seventeen lock flags to an XML writer, one boolean value element
 * each. WriteAll calls the single-flag writers in a fixed order, and that order is the order in
 * which the elements appear in the output, though each writer can also be called on its own. The
 * protection and the writer are held from construction and read only when a write method runs, so
 * the flags written are those current at that moment.
 */
using Aspose.Diagram;

internal sealed class ProtectionWriter2
{
	private Protection protection;
	private XmlStreamWriter writer;

	/// <summary>
	/// Neither argument is checked, so a null one fails at the first write.
	/// </summary>
	internal ProtectionWriter2(Protection protection, XmlStreamWriter writer)
	{
		this.protection = protection;
		this.writer = writer;
	}

	/// <summary>
	/// A new lock flag needs both its own writer method and a call here, placed where its element
	/// should appear among the others.
	/// </summary>
	internal void WriteAll()
	{
		WriteLockWidth();
		WriteLockHeight();
		WriteLockMoveX();
		WriteLockMoveY();
		WriteLockAspect();
		WriteLockDelete();
		WriteLockBegin();
		WriteLockEnd();
		WriteLockRotate();
		WriteLockCrop();
		WriteLockVtxEdit();
		WriteLockTextEdit();
		WriteLockFormat();
		WriteLockGroup();
		WriteLockCalcWH();
		WriteLockSelect();
		WriteLockCustProp();
	}

	internal void WriteLockWidth()
	{
		// Each writer pairs one table element name with one boolean property of the protection.
		writer.WriteBoolValueElement(StringTable.GetString2(-231456655), protection.LockWidth);
	}

	internal void WriteLockHeight()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456703), protection.LockHeight);
	}

	internal void WriteLockMoveX()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456686), protection.LockMoveX);
	}

	internal void WriteLockMoveY()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456734), protection.LockMoveY);
	}

	internal void WriteLockAspect()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456718), protection.LockAspect);
	}

	internal void WriteLockDelete()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456765), protection.LockDelete);
	}

	internal void WriteLockBegin()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456532), protection.LockBegin);
	}

	internal void WriteLockEnd()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456516), protection.LockEnd);
	}

	internal void WriteLockRotate()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456526), protection.LockRotate);
	}

	internal void WriteLockCrop()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456573), protection.LockCrop);
	}

	internal void WriteLockVtxEdit()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456558), protection.LockVtxEdit);
	}

	internal void WriteLockTextEdit()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456580), protection.LockTextEdit);
	}

	internal void WriteLockFormat()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456625), protection.LockFormat);
	}

	internal void WriteLockGroup()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231456616), protection.LockGroup);
	}

	internal void WriteLockCalcWH()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440536), protection.LockCalcWH);
	}

	internal void WriteLockSelect()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440519), protection.LockSelect);
	}

	internal void WriteLockCustProp()
	{
		writer.WriteBoolValueElement(StringTable.GetString2(-231440566), protection.LockCustProp);
	}
}
