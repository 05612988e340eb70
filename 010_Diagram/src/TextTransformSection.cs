/// <summary>
/// Summary description for TextTransformSection.
/// </summary>
internal sealed class TextTransformSection : FormulaRecordReader
{
	#region field TextTransformSection.xform

	/// <summary>
	/// The shape's own text transform. ParseSection fills its cells and OnEndRead resolves them.
	/// </summary>
	private Aspose.Diagram.TextXForm xform;

	#endregion

	#region field TextTransformSection.cacheBytes

	/// <summary>
	/// Raw section bytes kept for OnEndRead, which reads the 16-bit mask at offset 67 from them.
	/// </summary>
	private byte[] cacheBytes;

	#endregion

	#region constructor TextTransformSection

	/// <summary>
	/// Both constructors pass the same bytes to the base reader and keep them in cacheBytes. This
	/// one takes the bytes from the segment.
	/// </summary>
	public TextTransformSection(DocumentContext2 context, Aspose.Diagram.TextXForm xform, BlockSegment segment):
		base(context, segment.GetData(), xform.CalculatePackageSize(), 69)
	{
		this.xform = xform;
		this.cacheBytes = segment.GetData();
	}

	public TextTransformSection(DocumentContext2 context, Aspose.Diagram.TextXForm xform, byte[] cacheBytes):
		base(context, cacheBytes, xform.CalculatePackageSize(), 69)
	{
		this.xform = xform;
		this.cacheBytes = cacheBytes;
	}

	#endregion

	#region method TextTransformSection.OnEndRead

	protected override void OnEndRead()
	{
		// Bit mask with one bit per cell. It is passed to every ResolveUnitFormula call together
		// with that cell's own bit.
		int exist = BinaryConverter.ReadInt16(cacheBytes, 67);

		// This local shadows the field. It holds the master shape's TextXForm, or null when there
		// is no master shape, while this.xform is the shape's own.
		Aspose.Diagram.TextXForm xform = this.GetMasterShape() == null ? null : this.GetMasterShape().TextXForm;

		// Each call gets the local cell's formula, the master's matching formula or null, the
		// cell's index from 0 to 6, and its bit (1, 2, 4 up to 64). For example, a mask of 5 has
		// the bits of TxtPinX (1) and TxtWidth (4) set.
		this.ResolveUnitFormula(this.xform.TxtPinX.Ufe,
			xform == null ? null : xform.TxtPinX.Ufe,
			0, exist,
			1);

		this.ResolveUnitFormula(this.xform.TxtPinY.Ufe,
			xform == null ? null : xform.TxtPinY.Ufe,
			1, exist,
			2);

		this.ResolveUnitFormula(this.xform.TxtWidth.Ufe,
			xform == null ? null : xform.TxtWidth.Ufe,
			2, exist,
			4);

		this.ResolveUnitFormula(this.xform.TxtHeight.Ufe,
			xform == null ? null : xform.TxtHeight.Ufe,
			3, exist,
			8);
	
		this.ResolveUnitFormula(this.xform.TxtLocPinX.Ufe,
			xform == null ? null : xform.TxtLocPinX.Ufe,
			4, exist,
			16);

		this.ResolveUnitFormula(this.xform.TxtLocPinY.Ufe,
			xform == null ? null : xform.TxtLocPinY.Ufe,
			5, exist,
			32);

		this.ResolveUnitFormula(this.xform.TxtAngle.Ufe,
			xform == null ? null : xform.TxtAngle.Ufe,
			6, exist,
			64);

	}

	#endregion

	#region method TextTransformSection.ParseSection

	/// <summary>
	/// Cells are read in the order of their positions in the record, from 0 up to 55.
	/// </summary>
	protected override void ParseSection()
	{
		this.ParseTxtPinX();
		this.ParseTxtPinY();
		this.ParseTxtWidth();
		this.ParseTxtHeight();
		this.ParseTxtLocPinX();
		this.ParseTxtLocPinY();
		this.ParseTxtAngle();
	}

	#region method TextTransformSection.ParseTxtPinX

	private void ParseTxtPinX()
	{
		// Each cell takes two positions: its formula at n and its value at n + 1. Cells are 9
		// apart, so TxtPinY starts at 9 and TxtAngle at 54.
		this.ReadValue(xform.TxtPinX.Ufe, 0);
		this.ReadValue(xform.TxtPinX, 1);
	}

	#endregion

	#region method TextTransformSection.ParseTxtPinY

	private void ParseTxtPinY()
	{
		this.ReadValue(xform.TxtPinY.Ufe, 9);
		this.ReadValue(xform.TxtPinY, 10);
	}

	#endregion

	#region method TextTransformSection.ParseTxtWidth

	private void ParseTxtWidth()
	{
		this.ReadValue(xform.TxtWidth.Ufe, 18);
		this.ReadValue(xform.TxtWidth, 19);
	}

	#endregion

	#region method TextTransformSection.ParseTxtHeight

	private void ParseTxtHeight()
	{
		this.ReadValue(xform.TxtHeight.Ufe, 27);
		this.ReadValue(xform.TxtHeight, 28);
	}

	#endregion

	#region method TextTransformSection.ParseTxtLocPinX

	private void ParseTxtLocPinX()
	{
		this.ReadValue(xform.TxtLocPinX.Ufe, 36);
		this.ReadValue(xform.TxtLocPinX, 37);
	}

	#endregion

	#region method TextTransformSection.ParseTxtLocPinY

	private void ParseTxtLocPinY()
	{
		this.ReadValue(xform.TxtLocPinY.Ufe, 45);
		this.ReadValue(xform.TxtLocPinY, 46);
	}

	#endregion

	#region method TextTransformSection.ParseTxtAngle

	private void ParseTxtAngle()
	{
		this.ReadValue(xform.TxtAngle.Ufe, 54);
		this.ReadValue(xform.TxtAngle, 55);
	}

	#endregion

	#endregion

}//class TextTransformSection
