/*
 * Exposes a SpotLightElement's position, target point, specular exponent and cone angle to the
 * binding layer as eight read-only entries, each with a null setter. Every getter reads a DomNode2
 * from the element. If that node is null, the getter returns null; otherwise it wraps the node
 * with ValueConverter.Wrap, using GetContext(), and converts the wrapper to a BindingValue. None
 * of these getters uses CreateValue, so callers get wrapped nodes rather than plain values.
 */
using System.Text;

internal sealed class SpotLightAttributeMap : BindingBase<SpotLightElement>
{
    public override string MapName()
    {
        return StringTable.GetString(-74620852);
    }

    public override string MapDescription()
    {
        return StringTable.GetString(-74615675);
    }

    protected override void RegisterAttributes(BindingContext<SpotLightElement>.PropertyBuilder builder)
    {
        builder.Add(StringTable.GetString(-74897088), ValueKind.Read, GetX, null);
        builder.Add(StringTable.GetString(-74897035), ValueKind.Read, GetY, null);
        builder.Add(StringTable.GetString(-74849208), ValueKind.Read, GetZ, null);
        builder.Add(StringTable.GetString(-74620824), ValueKind.Read, GetPointsAtX, null);
        builder.Add(StringTable.GetString(-74620008), ValueKind.Read, GetPointsAtY, null);
        builder.Add(StringTable.GetString(-74620024), ValueKind.Read, GetPointsAtZ, null);
        builder.Add(StringTable.GetString(-74620891), ValueKind.Read, GetSpecularExponent, null);
        // The cone-angle entry is an inline lambda with the same null check and wrapping as the
        // named getters. Because it calls the instance method GetContext, it captures this map,
        // and the context is fetched each time the entry is read.
        builder.Add(StringTable.GetString(-74619976), ValueKind.Read, element =>
        {
            DomNode2 node = element.LimitingConeAngle;
            return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
        }, null);
    }

    private BindingValue GetX(SpotLightElement element)
    {
        DomNode2 node = element.X;
        // Checking for null before Wrap keeps an absent node as a null BindingValue, and each
        // getter below repeats this pattern.
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetY(SpotLightElement element)
    {
        DomNode2 node = element.Y;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetZ(SpotLightElement element)
    {
        DomNode2 node = element.Z;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetPointsAtX(SpotLightElement element)
    {
        DomNode2 node = element.PointsAtX;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetPointsAtY(SpotLightElement element)
    {
        DomNode2 node = element.PointsAtY;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetPointsAtZ(SpotLightElement element)
    {
        DomNode2 node = element.PointsAtZ;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetSpecularExponent(SpotLightElement element)
    {
        DomNode2 node = element.SpecularExponent;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }

    private BindingValue GetLimitingConeAngle(SpotLightElement element)
    {
        DomNode2 node = element.LimitingConeAngle;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }
}
