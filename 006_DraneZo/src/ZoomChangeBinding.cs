/// <summary>
/// Exposes five read-only values of an SvgZoomEvent to script: the zoom rectangle, the previous and
/// new scale, and the previous and new translation. The two scales are boxed with WrapValue, one of
/// them through an inline lambda. The rectangle and the two translations are ElementReference
/// values. They return null when missing and are otherwise converted with
/// ValueConverter.FromElement and this binding's context.
/// </summary>
internal sealed class ZoomChangeBinding : ElementBinding<SvgZoomEvent>
{
    public ZoomChangeBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-880895888);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        return StringTable.Get(-880884931);
    }
    protected override void RegisterMembers(AttributeRegistry<SvgZoomEvent>.Builder builder)
    {
        builder.AddProperty(StringTable.Get(-880895931), MemberKind.ReadOnly, new System.Func<SvgZoomEvent, ScriptValue2>(GetZoomRectScreen), (System.Action<SvgZoomEvent, ScriptValue2>)null);
        // The previous-scale getter is an inline lambda. It captures this binding for WrapValue
        // but otherwise matches GetNewScale.
        builder.AddProperty(StringTable.Get(-880895960), MemberKind.ReadOnly, new System.Func<SvgZoomEvent, ScriptValue2>((SvgZoomEvent zoomEvent) =>
                        {
                            return WrapValue((object)zoomEvent.PreviousScale);
                        }), (System.Action<SvgZoomEvent, ScriptValue2>)null);
        // No setters are given, so every property here is registered as ReadOnly.
        builder.AddProperty(StringTable.Get(-880895940), MemberKind.ReadOnly, new System.Func<SvgZoomEvent, ScriptValue2>(GetPreviousTranslate), (System.Action<SvgZoomEvent, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880895996), MemberKind.ReadOnly, new System.Func<SvgZoomEvent, ScriptValue2>(GetNewScale), (System.Action<SvgZoomEvent, ScriptValue2>)null);
        builder.AddProperty(StringTable.Get(-880895979), MemberKind.ReadOnly, new System.Func<SvgZoomEvent, ScriptValue2>(GetNewTranslate), (System.Action<SvgZoomEvent, ScriptValue2>)null);
    }
    private ScriptValue2 GetZoomRectScreen(SvgZoomEvent zoomEvent)
    {
        ElementReference value = zoomEvent.ZoomRectScreen;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetPreviousTranslate(SvgZoomEvent zoomEvent)
    {
        ElementReference value = zoomEvent.PreviousTranslate;
        if (value == null)
        {
            return null;
        }

        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetNewScale(SvgZoomEvent zoomEvent)
    {
        // NewScale is wrapped as it stands, with no null check, unlike the translate getters.
        return WrapValue((object)zoomEvent.NewScale);
    }
    private ScriptValue2 GetNewTranslate(SvgZoomEvent zoomEvent)
    {
        ElementReference value = zoomEvent.NewTranslate;
        if (value == null)
        {
            return null;
        }

        // The translate value is read from the event and converted again on each access.
        return ValueConverter.FromElement(value, GetContext()).ToScriptValue();
    }
}
