/// <summary>
/// Binds a PatternNode under its own name and namespace, exposing thirteen of its attributes as
/// read-only fields. RegisterFields pairs each field name with a private getter. Every getter
/// follows one pattern: read the attribute's DomNode2, return null when it is absent, and otherwise
/// wrap it with ValueConverter using the binding's context and return the resulting BindingValue.
/// No setter is registered for any field.
/// </summary>
internal sealed class PatternMap : BindingBase<PatternNode>
{
    public override string ElementName => StringTable.GetString(-74639980);
    public override string NamespaceUri => StringTable.GetString(-74615675);

    protected override void RegisterFields(BindingContext<PatternNode>.PropertyBuilder registry)
    {
        // Fields are registered with the builder in this order, starting with the three
        // pattern-specific attributes.
        registry.Function(StringTable.GetString(-74639940), ValueKind.ReadOnly, GetPatternUnits, null);
        registry.Function(StringTable.GetString(-74639965), ValueKind.ReadOnly, GetPatternContentUnits, null);
        registry.Function(StringTable.GetString(-74639927), ValueKind.ReadOnly, GetPatternTransform, null);
        // The width and height names use the same string ids as ImageMap's Width and Height
        // fields.
        registry.Function(StringTable.GetString(-74897088), ValueKind.ReadOnly, GetX, null);
        registry.Function(StringTable.GetString(-74897035), ValueKind.ReadOnly, GetY, null);
        registry.Function(StringTable.GetString(-74902733), ValueKind.ReadOnly, GetWidth, null);
        registry.Function(StringTable.GetString(-74903229), ValueKind.ReadOnly, GetHeight, null);
        registry.Function(StringTable.GetString(-74943696), ValueKind.ReadOnly, GetHref, null);
        registry.Function(StringTable.GetString(-74615586), ValueKind.ReadOnly, GetRequiredFeatures, null);
        registry.Function(StringTable.GetString(-74615615), ValueKind.ReadOnly, GetRequiredExtensions, null);
        registry.Function(StringTable.GetString(-74615570), ValueKind.ReadOnly, GetSystemLanguage, null);
        registry.Function(StringTable.GetString(-74639155), ValueKind.ReadOnly, GetViewBox, null);
        registry.Function(StringTable.GetString(-74620477), ValueKind.ReadOnly, GetPreserveAspectRatio, null);
    }

    /// <summary>
    /// The null check comes first, so ValueConverter.Create is only reached for a present node. An
    /// unset attribute reaches the binding as a null BindingValue.
    /// </summary>
    private BindingValue GetPatternUnits(PatternNode s)
    {
        DomNode2 value = s.PatternUnits;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetPatternContentUnits(PatternNode s)
    {
        DomNode2 value = s.PatternContentUnits;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetPatternTransform(PatternNode s)
    {
        DomNode2 value = s.PatternTransform;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    /// <summary>
    /// X, Y, Width and Height are returned as converted DomNode2 values, not as numbers, so any
    /// numeric reading is left to the resulting binding value.
    /// </summary>
    private BindingValue GetX(PatternNode s)
    {
        DomNode2 value = s.X;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetY(PatternNode s)
    {
        DomNode2 value = s.Y;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetWidth(PatternNode s)
    {
        DomNode2 value = s.Width;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetHeight(PatternNode s)
    {
        DomNode2 value = s.Height;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    /// <summary>
    /// Href is handled like every other attribute here: a node is converted, never a plain string.
    /// </summary>
    private BindingValue GetHref(PatternNode s)
    {
        DomNode2 value = s.Href;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    /// <summary>
    /// GetContext is called on each read, at access time, not once at registration.
    /// RequiredExtensions and SystemLanguage do the same.
    /// </summary>
    private BindingValue GetRequiredFeatures(PatternNode s)
    {
        DomNode2 value = s.RequiredFeatures;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetRequiredExtensions(PatternNode s)
    {
        DomNode2 value = s.RequiredExtensions;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetSystemLanguage(PatternNode s)
    {
        DomNode2 value = s.SystemLanguage;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    /// <summary>
    /// ViewBox and PreserveAspectRatio use the same null-then-convert steps, so a pattern without
    /// them reports null for both.
    /// </summary>
    private BindingValue GetViewBox(PatternNode s)
    {
        DomNode2 value = s.ViewBox;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }

    private BindingValue GetPreserveAspectRatio(PatternNode s)
    {
        DomNode2 value = s.PreserveAspectRatio;
        if (value == null)
        {
            return null;
        }
        return ValueConverter.Create(value, GetContext()).ToBindingValue();
    }
}
