/*
 * Applies layout metrics to one entry of a shape's metrics list. The shape is chosen by id through
 * the resolver, and the entry by GetItemIndex. The parameterless overload uses shape id -1.
 */
using Aspose.Diagram;

internal sealed class ShapeDataEntry : BaseRecord
{
	public ShapeDataEntry(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver)
	{
	}

	public ShapeDataEntry(int code, int length, int position, ShapeTextResolver resolver) : base(code, length, position, resolver)
	{
	}

	protected override string GetKeyName()
	{
		return StringTable.GetString2(-231422014);
	}

	public override void Apply(LayoutMetrics2 metrics)
	{
		this.Apply(-1, metrics);
	}

	public override void Apply(int shapeId, LayoutMetrics2 metrics)
	{
		Shape shape = this.GetResolver().GetShape(shapeId);
		// Skipped when the shape is missing or the index is past the list. Otherwise the caller's
		// metrics get this record's bottom before a clone is stored.
		if (shape != null && shape.GetMetricsList().Count > this.GetItemIndex())
		{
			metrics.SetBottom(this.GetBottom());
			shape.GetMetricsList()[this.GetItemIndex()].SetMetrics(metrics.Clone() as LayoutMetrics2);
		}
	}
}
