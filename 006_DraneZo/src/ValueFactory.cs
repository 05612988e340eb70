/*
 * Holds an immutable colour value. Create parses a colour string against a DocumentContext2 and
 * runs the result through a shared PermissionGate. Resolver turns any other Value2 that yields a
 * non-empty Color into a ValueFactory and otherwise defers to the base class. Normalize and
 * CloneObject return the same instance, which is sound because the colour field is readonly.
 */
using System.Drawing;

internal sealed class ValueFactory : Value2
{
    internal class Resolver : ResolverNode
    {
        public override Value2 ApplyResult(Value2 value, ParseContext options, TreeNodeBase imageSource)
        {
            if (value is ValueFactory)
                return value;

            // Falls back to options.alap() when imageSource is null; the node can still be null,
            // in which case spacepage is null.
            var node = imageSource == null ? options.alap() : imageSource;
            var spacepage = node?.ajwn();
            Color color = value.__n4514872972cfc64c08ffca8e(spacepage);
            if (!color.IsEmpty)
                return new ValueFactory(color);
            return base.AdjustResult(value, options, imageSource);
        }
    }


    protected readonly Color color;

    private ValueFactory(Color color)
    {
        this.color = color;
    }

	private static PermissionGate gate = new PermissionGate();

	public static ValueFactory Create(DocumentContext2 colorSpace, string color)
	{
		var c = new ValueFactory(ColorParser3.ParseColor(colorSpace, color));
		// The cast throws InvalidCastException if Filter returns anything other than a
		// ValueFactory.
		return (ValueFactory)gate.Filter(c);
	}

    public override Color __n4514872972cfc64c08ffca8e(DocumentContext2 colorspace)
    {
        return color;
    }

    public override string ToString()
    {
        return ColorParser3.ToHexString(color);
    }

    public ValueFactory Normalize()
    {
        return this;
    }

    public override object CloneObject()
    {
        return this;
    }
}
