/*
 * Field record named "Named". Its value is fio() plus one as text when fin() is 0 or 1, and the
 * base value otherwise. Applying it stores a clone of the layout in the entry at index fio() of a
 * shape's afoy list.
 */
using Aspose.Diagram;

internal sealed class ShapeNumberingField : BaseRecord
{
    public ShapeNumberingField(byte[] data, int offset, ShapeTextResolver resolver)
        : base(data, offset, resolver)
    {
    }

    public ShapeNumberingField(int first, int second, int third, ShapeTextResolver resolver)
        : base(first, second, third, resolver)
    {
    }

    protected override string GetFieldName()
    {
        return "Named";
    }

    protected override string GetFieldValue()
	{
		int typeColumn = fin();
		if (typeColumn == 0 || typeColumn == 1)
		{
			// Zero-based to one-based: fio() of 0 gives "1".
			return (fio() + 1).ToString();
		}
		return base.GetFieldValue();
	}

	public override void Apply(LayoutMetrics2 layout)
	{
		// Apply passes shape index -1 to fil().GetShape.
		ApplyToShape(-1, layout);
	}

	public override void ApplyToShape(int shapeIndex, LayoutMetrics2 layout)
	{
		Shape shape = fil().GetShape(shapeIndex);
		// With no shape, or with fio() not inside its list, nothing happens. Otherwise SetBottom
		// changes the caller's layout itself before a Clone of it goes to adbb.
		if (shape != null && shape.afoy().Count > fio())
		{
			layout.SetBottom(fin());
			shape.afoy()[fio()].adbb((LayoutMetrics2)layout.Clone());
		}
	}
}
