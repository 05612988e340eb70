/// <summary>
/// Exposes the four endpoint coordinates of an SvgLineElement, X1, Y1, X2 and Y2, as read-only
/// script properties. Each getter returns null for a missing member and otherwise converts the
/// ElementReference with ValueConverter.FromElement under this binding's context. The coordinates
/// therefore reach script as converted objects, not as plain numbers.
/// </summary>
internal sealed class LineCoordinatesBinding : ElementBinding<SvgLineElement>
{
    public LineCoordinatesBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880873154);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        // DisplayName and BindingName use separate string keys; the display name is not derived
        // from the binding name.
        return StringTable.Get(-880872061);
    }
    protected override void RegisterMembers(AttributeRegistry<SvgLineElement>.Builder builder)
    {
        // The registration order is X1, Y1, X2, Y2. Each property is ReadOnly and has no setter
        // registered.
        builder.AddProperty(StringTable.Get(-880873131), MemberKind.ReadOnly, new System.Func<SvgLineElement, ScriptValue2>(GetX1), (System.Action<SvgLineElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880873172), MemberKind.ReadOnly, new System.Func<SvgLineElement, ScriptValue2>(GetY1), (System.Action<SvgLineElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-881143517), MemberKind.ReadOnly, new System.Func<SvgLineElement, ScriptValue2>(GetX2), (System.Action<SvgLineElement, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880873177), MemberKind.ReadOnly, new System.Func<SvgLineElement, ScriptValue2>(GetY2), (System.Action<SvgLineElement, ScriptValue2>)null);
    }
    private ScriptValue2 GetX1(SvgLineElement element)
    {
        ElementReference value = element.X1;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetY1(SvgLineElement element)
    {
        ElementReference value = element.Y1;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetX2(SvgLineElement element)
    {
        ElementReference value = element.X2;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    /// <summary>
    /// The four getters differ only in the member they read. Keep them in step when changing the
    /// null handling or the conversion.
    /// </summary>
    private ScriptValue2 GetY2(SvgLineElement element)
    {
        ElementReference value = element.Y2;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
}
