using Aspose.Diagram;

/// <summary>
/// Record that passes layout metrics to a shape.
/// </summary>
internal sealed class ShapeLinkRecord : CodedRecord
{
	public ShapeLinkRecord(byte[] ptr, int offset, ShapeSheetLookup doc) : base(ptr, offset, doc)
	{
	}

	public ShapeLinkRecord(int id, ShapeSheetLookup doc) : base(id, doc)
	{
	}

	protected override int GetCode2() 
	{
		return 1;
	}
	
	public override void WriteTo(LayoutMetrics2 dw) 
	{
		WriteToIndex(-1, dw);
	}

	public override void WriteToIndex(int shapeId, LayoutMetrics2 w) 
	{
		// A missing shape makes the call a no-op; the index -1 is passed unchanged to the lookup.
		Shape shape = GetOwner().FindShape(shapeId);
		
		if (null == shape)
			return; // there wasn't required shape in the drawing
		
		w.SetBottom(GetLevel());
		// A clone is stored so later changes to the shared metrics object do not alter stored
		// entries.
		shape.GetLinkMetrics().Add((LayoutMetrics2) w.Clone());
	}
}
