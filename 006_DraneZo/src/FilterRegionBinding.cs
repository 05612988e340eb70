/// <summary>
/// Exposes the X, Y, Width, Height and Result members of an SvgFilterPrimitiveElement to script as
/// five read-only properties. Four of the getters are named methods and the fifth is an inline
/// lambda. All five follow the same path: read an ElementReference, return null when it is missing,
/// and otherwise convert it through ValueConverter.FromElement with this binding's context.
/// </summary>
internal sealed class FilterRegionBinding : ElementBinding<SvgFilterPrimitiveElement>
{
    public FilterRegionBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880872148);
    }
    protected override void RegisterMembers(AttributeRegistry<SvgFilterPrimitiveElement>.Builder builder)
    {
        // Property names come from StringTable keys. The properties are registered in the order X,
        // Y, Width, Height, then Result.
        builder.AddProperty(StringTable.Get(-881148683), MemberKind.ReadOnly, new System.Func<SvgFilterPrimitiveElement, ScriptValue2>(GetX), (System.Action<SvgFilterPrimitiveElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881148712), MemberKind.ReadOnly, new System.Func<SvgFilterPrimitiveElement, ScriptValue2>(GetY), (System.Action<SvgFilterPrimitiveElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881162750), MemberKind.ReadOnly, new System.Func<SvgFilterPrimitiveElement, ScriptValue2>(GetWidth), (System.Action<SvgFilterPrimitiveElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881163022), MemberKind.ReadOnly, new System.Func<SvgFilterPrimitiveElement, ScriptValue2>(GetHeight), (System.Action<SvgFilterPrimitiveElement, ScriptValue2>)null);
        // The Result getter is written inline rather than as a named method, so any change to the
        // shared null-check pattern must be repeated here too.
        builder.AddProperty(StringTable.Get(-880872167), MemberKind.ReadOnly, new System.Func<SvgFilterPrimitiveElement, ScriptValue2>((SvgFilterPrimitiveElement element) =>
                        {
                            ElementReference value = element.Result;
                            if (value == null)
                            {
                                return null;
                            }

                            // The lambda calls GetContext() on the enclosing binding, so it
                            // captures this instance.
                            return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
                        }), (System.Action<SvgFilterPrimitiveElement, ScriptValue2>)null);
    }
    private ScriptValue2 GetX(SvgFilterPrimitiveElement element)
    {
        ElementReference value = element.X;
        if (value == null)
        {
            return null;
        }

        // Non-null references are converted; none of these getters falls back to a default number.
        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetY(SvgFilterPrimitiveElement element)
    {
        ElementReference value = element.Y;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetWidth(SvgFilterPrimitiveElement element)
    {
        ElementReference value = element.Width;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetHeight(SvgFilterPrimitiveElement element)
    {
        ElementReference value = element.Height;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
}
