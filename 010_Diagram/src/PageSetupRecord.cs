/// <summary>
/// Fills a page-properties object from a fixed-layout record. The read hook calls one reader per
/// property: paired properties read their Ufe first and then their value through ReadValue, and
/// enum properties are cast from single bytes of data. OnEndRead then passes each property's Ufe to
/// ResolveUnitReference with its own fixed index.
/// </summary>
internal sealed class PageSetupRecord : FormulaRecordReader
{
	private Aspose.Diagram.PageProps pageProps;

	/// <summary>
	/// Kept so that the enum readers can index the record bytes directly.
	/// </summary>
	private byte[] data;

	/// <summary>
	/// Both constructors pass the same bytes, props.aerm() and 103 to the base; this one takes the
	/// bytes from segment.GetData().
	/// </summary>
	public PageSetupRecord(DocumentContext2 context, Aspose.Diagram.PageProps props, BlockSegment segment)
		: base(context, segment.GetData(), props.aerm(), 103)
	{
		pageProps = props;
		data = segment.GetData();
	}

	public PageSetupRecord(DocumentContext2 context, Aspose.Diagram.PageProps props, byte[] bytes)
		: base(context, bytes, props.aerm(), 103)
	{
		pageProps = props;
		data = bytes;
	}

	/// <summary>
	/// The indices passed here (0 to 7, 26, 34 to 38) differ from the numbers used when reading, so
	/// the two sets change independently. Enum properties also have their Ufe resolved, although
	/// only their value was read.
	/// </summary>
	protected override void OnEndRead()
	{
		ResolveUnitReference(pageProps.PageWidth.Ufe, 0);
		ResolveUnitReference(pageProps.PageHeight.Ufe, 1);
		ResolveUnitReference(pageProps.ShdwOffsetX.Ufe, 2);
		ResolveUnitReference(pageProps.ShdwOffsetY.Ufe, 3);
		ResolveUnitReference(pageProps.PageScale.Ufe, 4);
		ResolveUnitReference(pageProps.DrawingScale.Ufe, 5);
		ResolveUnitReference(pageProps.DrawingSizeType.Ufe, 6);
		ResolveUnitReference(pageProps.DrawingScaleType.Ufe, 7);
		ResolveUnitReference(pageProps.InhibitSnap.Ufe, 26);
		ResolveUnitReference(pageProps.UIVisibility.Ufe, 34);
		ResolveUnitReference(pageProps.ShdwType.Ufe, 35);
		ResolveUnitReference(pageProps.ShdwObliqueAngle.Ufe, 36);
		ResolveUnitReference(pageProps.ShdwScaleFactor.Ufe, 37);
		ResolveUnitReference(pageProps.DrawingResizeType.Ufe, 38);
	}

	/// <summary>
	/// Calls the readers in record order. The pairs start 9 apart (0, 9, 18, 27, 36, 45), with the
	/// value one after the Ufe.
	/// </summary>
	protected override void __n7fb7938691605ba2e77dbec2()
	{
		ReadPageWidth();
		ReadPageHeight();
		ReadShadowOffsetX();
		ReadShadowOffsetY();
		ReadPageScale();
		ReadDrawingScale();
		ReadDrawingSizeType();
		ReadDrawingScaleType();
		ReadInhibitSnap();
		ReadUIVisibility();
		ReadShadowType();
		ReadShadowObliqueAngle();
		ReadShadowScaleFactor();
		ReadDrawingResizeType();
	}

	private void ReadPageWidth()
	{
		ReadValue(pageProps.PageWidth.Ufe, 0);
		ReadValue(pageProps.PageWidth, 1);
	}

	private void ReadPageHeight()
	{
		ReadValue(pageProps.PageHeight.Ufe, 9);
		ReadValue(pageProps.PageHeight, 10);
	}

	private void ReadShadowOffsetX()
	{
		ReadValue(pageProps.ShdwOffsetX.Ufe, 18);
		ReadValue(pageProps.ShdwOffsetX, 19);
	}

	private void ReadShadowOffsetY()
	{
		ReadValue(pageProps.ShdwOffsetY.Ufe, 27);
		ReadValue(pageProps.ShdwOffsetY, 28);
	}

	private void ReadPageScale()
	{
		ReadValue(pageProps.PageScale.Ufe, 36);
		ReadValue(pageProps.PageScale, 37);
	}

	private void ReadDrawingScale()
	{
		ReadValue(pageProps.DrawingScale.Ufe, 45);
		ReadValue(pageProps.DrawingScale, 46);
	}

	/// <summary>
	/// Each enum reader casts one byte straight to its enum type, so any byte value passes through.
	/// </summary>
	private void ReadDrawingSizeType()
	{
		pageProps.DrawingSizeType.Value = (Aspose.Diagram.DrawingSizeTypeValue)data[54];
	}

	private void ReadDrawingScaleType()
	{
		pageProps.DrawingScaleType.Value = (Aspose.Diagram.DrawingScaleTypeValue)data[55];
	}

	private void ReadInhibitSnap()
	{
		ReadValue(pageProps.InhibitSnap, 74);
	}

	private void ReadUIVisibility()
	{
		pageProps.UIVisibility.Value = (Aspose.Diagram.UIVisibilityValue)data[75];
	}

	private void ReadShadowType()
	{
		pageProps.ShdwType.Value = (Aspose.Diagram.ShdwTypeValue)data[76];
	}

	private void ReadShadowObliqueAngle()
	{
		ReadValue(pageProps.ShdwObliqueAngle.Ufe, 77);
		ReadValue(pageProps.ShdwObliqueAngle, 78);
	}

	private void ReadShadowScaleFactor()
	{
		ReadValue(pageProps.ShdwScaleFactor, 86);
	}

	private void ReadDrawingResizeType()
	{
		pageProps.DrawingResizeType.Value = (Aspose.Diagram.DrawingResizeTypeValue)data[94];
	}
}
