/*
 * Reads an XForm section from a binary block and, once reading ends, resolves its cell formulas
 * against the master shape's XForm. ReadSectionContents scans the sub-records and then reads ten
 * cells in a fixed order, each marking its Has flag and reading from fixed offsets. OnEndRead
 * takes a 16-bit flag word from offset 67 and passes each cell, with its master counterpart, an
 * index and a bit mask, to ResolveUnitFormula.
 */
using Aspose.Diagram;

internal sealed class XFormRecord : FormulaRecordReader
{

	#region Fields
	private XForm _xform;
	/// <summary>
	/// The same raw array is handed to the base, and ReadResizeMode and OnEndRead index into it
	/// directly at offsets 65 and 67.
	/// </summary>
	byte[] _dataTypeId;
	#endregion Fields

	#region Constructors

	public XFormRecord(DocumentContext2 context, XForm xform, BlockSegment segment)
		: base(context, segment.GetData(), xform.HasPinX(), 69)
	{
		this._xform = xform;
		this._dataTypeId = segment.GetData();
	}

	public XFormRecord(DocumentContext2 context, XForm xform, byte[] dataTypeId)
		: base(context, dataTypeId, xform.HasPinX(), 69)
	{
		this._xform = xform;
		this._dataTypeId = dataTypeId;
	}

	#endregion Constructors

	#region Methods

	/// <summary>
	/// Resolves the formulas of the XForm cells against the master shape.
	/// </summary>
	protected override void OnEndRead()
	{
		int flags = BinaryConverter.ReadInt16(_dataTypeId, 67);
		XForm master = GetMasterShape() == null ? null : GetMasterShape().XForm;
		// Index n pairs with mask 1 << n; for example, Width is index 2 with mask 4. With no
		// master, null is passed for every master formula. FlipX and FlipY are resolved here even
		// though their reads take no Ufe.
		ResolveUnitFormula(_xform.PinX.Ufe, master == null ? null : master.PinX.Ufe, 0, flags, 1);
		ResolveUnitFormula(_xform.PinY.Ufe, master == null ? null : master.PinY.Ufe, 1, flags, 2);
		ResolveUnitFormula(_xform.Width.Ufe, master == null ? null : master.Width.Ufe, 2, flags, 4);
		ResolveUnitFormula(_xform.Height.Ufe, master == null ? null : master.Height.Ufe, 3, flags, 8);
		ResolveUnitFormula(_xform.LocPinX.Ufe, master == null ? null : master.LocPinX.Ufe, 4, flags, 16);
		ResolveUnitFormula(_xform.LocPinY.Ufe, master == null ? null : master.LocPinY.Ufe, 5, flags, 32);
		ResolveUnitFormula(_xform.Angle.Ufe, master == null ? null : master.Angle.Ufe, 6, flags, 64);
		ResolveUnitFormula(_xform.FlipX.Ufe, master == null ? null : master.FlipX.Ufe, 7, flags, 128);
		ResolveUnitFormula(_xform.FlipY.Ufe, master == null ? null : master.FlipY.Ufe, 8, flags, 256);
		ResolveUnitFormula(_xform.ResizeMode.Ufe, master == null ? null : master.ResizeMode.Ufe, 9, flags, 512);
	}

	protected override void ReadSectionContents(byte[] data)
	{
	}

	/// <summary>
	/// This method reads / parses the section contents, in case of XForm 
	/// It reads all the child elements.
	/// </summary>
	protected override void ReadSectionContents()
	{
		ScanSubRecords();
		ReadPinX();
		ReadPinY();
		ReadWidth();
		ReadHeight();
		ReadLocPinX();
		ReadLocPinY();
		ReadAngle();
		ReadFlipX();
		ReadFlipY();
		ReadResizeMode();
	}

	private void ReadPinX()
	{
		_xform.SetHasPinX(true);
		// Cells sit 9 offsets apart, with the Ufe read at 9n and the value at 9n+1, so Height (n =
		// 3) uses 27 and 28.
		ReadValue(_xform.PinX.Ufe, 0);
		ReadValue(_xform.PinX, 1);
	}

	private void ReadPinY()
	{
		_xform.SetHasPinY(true);
		ReadValue(_xform.PinY.Ufe, 9);
		ReadValue(_xform.PinY, 10);
	}

	private void ReadWidth()
	{
		_xform.SetHasWidth(true);
		ReadValue(_xform.Width.Ufe, 18);
		ReadValue(_xform.Width, 19);
	}

	private void ReadHeight()
	{
		_xform.SetHasHeight(true);
		ReadValue(_xform.Height.Ufe, 27);
		ReadValue(_xform.Height, 28);
	}

	private void ReadLocPinX()
	{
		_xform.SetHasLocPinX(true);
		ReadValue(_xform.LocPinX.Ufe, 36);
		ReadValue(_xform.LocPinX, 37);
	}

	private void ReadLocPinY()
	{
		_xform.SetHasLocPinY(true);
		ReadValue(_xform.LocPinY.Ufe, 45);
		ReadValue(_xform.LocPinY, 46);
	}

	private void ReadAngle()
	{
		_xform.SetHasAngle(true);
		ReadValue(_xform.Angle.Ufe, 54);
		ReadValue(_xform.Angle, 55);
	}

	private void ReadFlipX()
	{
		_xform.SetHasFlipX(true);
		ReadValue(_xform.FlipX, 63);
	}

	private void ReadFlipY()
	{
		_xform.SetHasFlipY(true);
		ReadValue(_xform.FlipY, 64);
	}

	private void ReadResizeMode()
	{
		_xform.SetHasResizeMode(true);
		// The single byte at offset 65 is cast to the enum without a range check.
		_xform.ResizeMode.Value = (ResizeModeValue)_dataTypeId[65];
	}

	#endregion Methods

}
