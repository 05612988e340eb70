/*
 * Fills an Annotation from one binary block, reading each field at a fixed byte offset. The
 * constructor passes the block's data and the annotation's index to the base reader, and stores
 * the block header's index as IX. OnRead reads the fields in order. OnEndRead resolves unit
 * references for seven of them, in slots 0 to 6.
 */
using Aspose.Diagram;
internal sealed class AnnotationConverter : FormulaRecordReader
{
	Annotation m_notes;
	public AnnotationConverter(DocumentContext2 A_0, Annotation A_1, BlockSegment A_2, LocalizedNameCollection A_3)
		: base(A_0, A_2.GetData(), A_1.GetIndex(), 61)
	{
		m_notes = A_1;
		this.m_notes.IX = A_2.GetHeader().GetIndex();
	}
	protected override void OnEndRead()
	{
		this.ResolveUnitReference(this.m_notes.X.Ufe, 0);
		this.ResolveUnitReference(this.m_notes.Y.Ufe, 1);
		this.ResolveUnitReference(this.m_notes.ReviewerID.Ufe, 2);
		this.ResolveUnitReference(this.m_notes.MarkerIndex.Ufe, 3);
		this.ResolveUnitReference(this.m_notes.Date.Ufe, 4);
		this.ResolveUnitReference(this.m_notes.Comment.Ufev, 5);
		this.ResolveUnitReference(this.m_notes.LangID.Ufe, 6);
	}
	protected override void OnRead()
	{
		this.ReadX();
		this.ReadY();
		this.ReadReviewerId();
		this.ReadMarkerIndex();
		this.ReadDate();
		this.ReadComment();
		this.ReadLangId();
		this.ReadShapeId();
	}
	void ReadX()
	{
		// X takes a unit at offset 0 and a value at offset 1. Y, at 9 and 10, and Date, at 24 and
		// 25, follow the same unit-then-value layout.
		this.ReadValue(this.m_notes.X.Ufe, 0);
		this.ReadValue(this.m_notes.X, 1);
	}
	void ReadY()
	{
		this.ReadValue(this.m_notes.Y.Ufe, 9);
		this.ReadValue(this.m_notes.Y, 10);
	}
	void ReadReviewerId()
	{
		this.ReadSizedValue(this.m_notes.ReviewerID, 18);
	}
	void ReadMarkerIndex()
	{
		this.ReadSizedValue(this.m_notes.MarkerIndex, 22);
	}
	void ReadDate()
	{
		this.ReadValue(this.m_notes.Date.Ufe, 24);
		this.ReadValue(this.m_notes.Date, 25);
	}
	void ReadComment()
	{
		this.ReadValue(this.m_notes.Comment, 33, 5);
	}
	void ReadLangId()
	{
		this.ReadSizedValue(this.m_notes.LangID, 37);
	}
	void ReadShapeId()
	{
		// ShapeID is read directly as a 16-bit integer at offset 39, with no unit part. That is
		// why it has no slot in OnEndRead.
		this.m_notes.ShapeID = BinaryConverter.ReadInt16(this.GetData(), 39);
	}
}
