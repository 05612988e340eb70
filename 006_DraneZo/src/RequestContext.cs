/// <summary>
/// Serializable element holding a style, a hover style and a TypeNode of settings. It has plain
/// getters and setters with no checks, and visitors are dispatched to VisitProperty with the
/// element itself.
/// </summary>
[System.Serializable]
sealed class RequestContext : ElementBase5, IStyleHolder
{
    /// <summary>
    /// These three fields stay null until their setters are called.
    /// </summary>
    private ElementBase5 style;
    private TypeNode settings;
    private ElementBase5 hoverStyle;

    [System.Runtime.CompilerServices.SpecialName]
    public ElementBase5 GetStyle()
    {
        return style;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetStyle(ElementBase5 value)
    {
        style = value;
    }

    public TypeNode GetSettings()
    {
        return settings;
    }

    public void SetSettings(TypeNode a)
    {
        settings = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ElementBase5 GetHoverStyle()
    {
        return hoverStyle;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetHoverStyle(ElementBase5 value)
    {
        hoverStyle = value;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public override void __n8434553e4cedd6c23429b2a2(IElementVisitor a)
    {
        a.VisitProperty(this);
    }
}
