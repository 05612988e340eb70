/// <summary>
/// Exposes the points list and the animated points list of an SvgPolygonElement as two read-only
/// script properties. Each is converted through ValueConverter.FromElement with the binding's
/// context, and each is returned as null when the element member is missing.
/// </summary>
internal sealed class PolygonPointsBinding : ElementBinding<SvgPolygonElement>
{
    public PolygonPointsBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880900559);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        return StringTable.Get(-880875708);
    }
    protected override void RegisterMembers(AttributeRegistry<SvgPolygonElement>.Builder builder)
    {
        builder.AddProperty(StringTable.Get(-880900513), MemberKind.ReadOnly, new System.Func<SvgPolygonElement, ScriptValue2>(GetPoints), (System.Action<SvgPolygonElement, ScriptValue2>)null);
        // The animated list is a separate property with its own getter, so script can read both
        // lists independently.
        builder.AddProperty(StringTable.Get(-880900566), MemberKind.ReadOnly, new System.Func<SvgPolygonElement, ScriptValue2>(GetAnimatedPoints), (System.Action<SvgPolygonElement, ScriptValue2>)null);
    }
    private ScriptValue2 GetPoints(SvgPolygonElement element)
    {
        ElementReference value = element.Points;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetAnimatedPoints(SvgPolygonElement element)
    {
        // AnimatedPoints is read from the element on each access; the getter keeps no copy of the
        // list.
        ElementReference value = element.AnimatedPoints;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
}
