/*
 * Fills a PageProps object from a fixed-layout binary block. ReadFields takes each cell from a set
 * byte offset. Most numeric cells read a unit at offset n and the value at n+1, with pairs nine
 * bytes apart (0/1, 9/10, 18/19 and so on). Enum cells are single bytes cast directly. OnEndRead
 * then resolves unit references for the cells by field index.
 */
using Aspose.Diagram;

/// <summary>
/// Reads the PageProps cells from a binary record
/// </summary>
internal sealed class PagePropsWriter : FormulaRecordReader {
	private PageProps pageProps;
	private byte[] data;

	/// <summary>
	/// The block data is passed to the base and also kept here, so that enum cells can index raw
	/// bytes directly.
	/// </summary>
	public PagePropsWriter(DocumentContext2 context, PageProps props, BlockSegment segment) : base(context, segment.GetData(), props.GetSheet(), 132) {
		pageProps = props;
		data = segment.GetData();
	}

	/// <summary>
	/// The second argument is a field index, not a byte offset. For example, PageHeight is field 1
	/// but its unit is read at byte 9.
	/// </summary>
	protected override void OnEndRead() {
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
	/// The reads are independent fixed offsets, so their order does not change the result. Byte 94
	/// is the highest index read, so a block shorter than 95 bytes throws on array access.
	/// </summary>
	protected override void ReadFields() {
		ReadPageWidth();
		ReadPageHeight();
		ReadShdwOffsetX();
		ReadShdwOffsetY();
		ReadPageScale();
		ReadDrawingScale();
		ReadDrawingSizeType();
		ReadDrawingScaleType();
		ReadInhibitSnap();
		ReadUIVisibility();
		ReadShdwType();
		ReadShdwObliqueAngle();
		ReadShdwScaleFactor();
		ReadDrawingResizeType();
	}

	private void ReadPageWidth() {
		ReadValue(pageProps.PageWidth.Ufe, 0);
		ReadValue(pageProps.PageWidth, 1);
	}

	private void ReadPageHeight() {
		ReadValue(pageProps.PageHeight.Ufe, 9);
		ReadValue(pageProps.PageHeight, 10);
	}

	private void ReadShdwOffsetX() {
		ReadValue(pageProps.ShdwOffsetX.Ufe, 18);
		ReadValue(pageProps.ShdwOffsetX, 19);
	}

	private void ReadShdwOffsetY() {
		ReadValue(pageProps.ShdwOffsetY.Ufe, 27);
		ReadValue(pageProps.ShdwOffsetY, 28);
	}

	private void ReadPageScale() {
		ReadValue(pageProps.PageScale.Ufe, 36);
		ReadValue(pageProps.PageScale, 37);
	}

	private void ReadDrawingScale() {
		ReadValue(pageProps.DrawingScale.Ufe, 45);
		ReadValue(pageProps.DrawingScale, 46);
	}

	private void ReadDrawingSizeType() {
		// The raw byte is cast to the enum. A byte with no named member still casts without error
		// and keeps its numeric value.
		pageProps.DrawingSizeType.Value = (DrawingSizeTypeValue)data[54];
	}

	private void ReadDrawingScaleType() {
		pageProps.DrawingScaleType.Value = (DrawingScaleTypeValue)data[55];
	}

	/// <summary>
	/// Read without a unit byte before it, as is ShdwScaleFactor at 86.
	/// </summary>
	private void ReadInhibitSnap() {
		ReadValue(pageProps.InhibitSnap, 74);
	}

	private void ReadUIVisibility() {
		pageProps.UIVisibility.Value = (UIVisibilityValue)data[75];
	}

	private void ReadShdwType() {
		pageProps.ShdwType.Value = (ShdwTypeValue)data[76];
	}

	private void ReadShdwObliqueAngle() {
		ReadValue(pageProps.ShdwObliqueAngle.Ufe, 77);
		ReadValue(pageProps.ShdwObliqueAngle, 78);
	}

	private void ReadShdwScaleFactor() {
		ReadValue(pageProps.ShdwScaleFactor, 86);
	}

	private void ReadDrawingResizeType() {
		pageProps.DrawingResizeType.Value = (DrawingResizeTypeValue)data[94];
	}
}
