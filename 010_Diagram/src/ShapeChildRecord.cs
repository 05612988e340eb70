/*
 * An eight-byte record that wraps a child record read for one shape id. The factory parses the
 * child, using the shape looked up by id on the factory's parent page when there is one.
 * FormatText prefixes the shape id when it differs from the owner's id, and WriteTo forwards the
 * stored index.
 */
using Aspose.Diagram;

internal sealed class ShapeChildRecord : RecordBase
{
	private RecordFactory2 factory;

	private RecordBase child;

	private Shape shape;

	private int index;

	public ShapeChildRecord(byte[] bytes, int offset, int superFigureId, RecordFactory2 recordFactory)
		: base(8)
	{
		factory = recordFactory;
		index = superFigureId;
		if (recordFactory.CreateRecord().GetParentPage() != null)
		{
			shape = recordFactory.CreateRecord().GetParentPage().GetShapes().GetShapeById((long)superFigureId);
		}
		// The child starts at offset + 2. shape stays null when there is no parent page, and the
		// factory then receives null.
		child = recordFactory.ReadRecordForShape(bytes, offset + 3 - 1, shape);
	}

	public RecordBase GetChild()
	{
		return child;
	}

	public int GetIndex()
	{
		return index;
	}

	public override string FormatText(params string[] whispers)
	{
		string text = string.Empty;
		if (shape != null && shape.ID != factory.CreateRecord().GetOwnerShape().ID)
		{
			text = string.Concat(StringTable.GetString2(-231414072), shape.ID, StringTable.GetString2(-231362135));
		}
		return text + child.FormatText(new string[0]);
	}

	public override void WriteTo(LayoutMetrics2 metrics)
	{
		child.WriteToIndex(index, metrics);
	}
}
