/// <summary>
/// Describes a non-inherited property whose value is a color list. Its initial value is a one-item
/// list holding the registry default. Parse runs the base parser on the given token and on every
/// token after it, collecting each result in order.
/// </summary>
internal sealed class TypeInfoProvider : ColorValueBase
{
    public override string PropertyName
    {
        get
        {
            return StringTable5.Lookup(-844956916);
        }
    }

    public override ValueKind3 Kind
    {
        get
        {
            return ValueKind3.ColorList;
        }
    }

    public override bool IsInherited
    {
        get
        {
            return false;
        }
    }

    public override CssValue GetInitialValue()
    {
        return new ValueList(new CssValue[] { Registry6.Defaults.DefaultValue });
    }

    public override CssValue Parse(Token4 token, ParseContext context)
    {
        ValueList values = new ValueList();
        for (Token4 current = token; current != null; current = current.GetNext())
        {
            values.Add(base.Parse(current, context));
        }
        return values;
    }
}
