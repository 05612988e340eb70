/*
 * Adapts name-reference records for subclasses. lrt loads record bytes into buxw and registers
 * this handler, while OnName and OnNameX read indexes from buxw and call one of the two
 * HandleRecord overloads.
 */
using Aspose.Cells;

internal abstract class WorksheetRecordHandler : ReaderHandler
{
	[FieldFlagAttribute]
	private readonly WorksheetCollection worksheets;

	protected WorksheetRecordHandler(WorksheetCollection worksheets)
		: base(worksheets.cjet().cita())
	{
		this.worksheets = worksheets;
	}

	public override bool lrt(byte[] data, int offset, int length)
	{
		buxw.uiz(data, offset, length);
		buxw.ujb(this);
		return false;
	}

	public override bool OnName()
	{
		buxw.ukk();
		return HandleRecord(buxw.uky());
	}

	public override bool OnNameX()
	{
		buxw.ukk();
		int externSheetIndex = buxw.ukx();
		int nameIndex = buxw.uky();
		int sheetIndex = worksheets.cjev().amyn(externSheetIndex);
		// Extern indexes that map to cjey(), or to a sheet whose awlc() is true, go to the
		// single-index overload; others go to the external overload and return false.
		if (sheetIndex == worksheets.cjey() || worksheets.cjez()[sheetIndex].awlc())
		{
			return HandleRecord(nameIndex);
		}
		HandleRecord(worksheets, externSheetIndex, nameIndex);
		return false;
	}

	internal abstract bool HandleRecord(int nameIndex);

	internal abstract bool HandleRecord(WorksheetCollection worksheets, int externSheetIndex, int nameIndex);
}
