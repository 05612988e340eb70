/// <summary>
/// Holds paragraph formatting whose values live in a ValueRegistry keyed by ParagraphPropertyKind.
/// Each setter stores into this instance's own registry, and each getter casts whatever the
/// registry lookup returns. The constructor gives the registry a shared default table as parent.
/// The Add methods pass other parents to SetParent: another paragraph's registry, a settings table,
/// or an adapter that picks a page from a SignalBank by indent level. Container, indent level and
/// tab stops are plain fields outside the registry.
/// </summary>
internal sealed class ParagraphProperties
{
    private ValueHolder27 container;

    private RunProperties tabStops;

    /// <summary>
    /// This is a plain field, not stored in the registry, so no parent supplies it. ProviderAdapter
    /// reads it on every GetPage call.
    /// </summary>
    private int indentLevel;
    
    private ValueRegistry values = new ValueRegistry();

    public ParagraphProperties()
    {
        values.SetParent(defaults);
    }
    
    /// <summary>
    /// Static and shared by every instance. Static initializers run before the first instance
    /// constructor, so defaults is already set when the constructor passes it to SetParent.
    /// </summary>
    private static IPageProvider defaults = new OwnerHolder(DefaultPropertyTable.GetInstance());

    public void AddContextProvider(SignalBank kit)
    {
        // The adapter keeps a reference to this object rather than a level, so a later
        // SetIndentLevel changes which node's page it returns.
        values.SetParent(new ParagraphProperties.ProviderAdapter(this, kit));
    }

    internal void AddFromParagraph(ParagraphProperties other)
    {
        values.SetParent(new OwnerHolder(other.values));
    }

    internal void AddFromSettings(DefaultPropertyTable extension)
    {
        values.SetParent(new OwnerHolder(extension));
    }

    private void SetValue(ParagraphPropertyKind key, object value)
    {
        values.Store(key, value);
    }

    private object GetValue(ParagraphPropertyKind key)
    {
        // Getters cast this result directly. For int, bool and enum kinds, a null or an object of
        // another type throws at the cast.
        return values.__nade7c629b3a50b968ddf0daa(key);
    }

    public ValueHolder27 GetContainer()
    {
        return container;
    }

    public void SetContainer(ValueHolder27 value)
    {
        container = value;
    }

    public int GetIndentLevel()
    {
        return indentLevel;
    }

    public void SetIndentLevel(int value)
    {
        indentLevel = value;
    }

    public TextAlignment GetAlignment()
    {
        return (TextAlignment)GetValue(ParagraphPropertyKind.Alignment);
    }

    public void SetAlignment(TextAlignment value)
    {
        SetValue(ParagraphPropertyKind.Alignment, value);
    }

    public int GetDefaultTabSize()
    {
        return (int)GetValue(ParagraphPropertyKind.DefaultTabSize);
    }

    public void SetDefaultTabSize(int value)
    {
        SetValue(ParagraphPropertyKind.DefaultTabSize, value);
    }

    public bool GetEastAsianLineBreak()
    {
        return (bool)GetValue(ParagraphPropertyKind.IsEastAsianLineBreakAllowed);
    }

    public void SetEastAsianLineBreak(bool value)
    {
        SetValue(ParagraphPropertyKind.IsEastAsianLineBreakAllowed, value);
    }

    public VerticalAnchor GetFontAlignment()
    {
        return (VerticalAnchor)GetValue(ParagraphPropertyKind.FontAlignment);
    }

    public void SetFontAlignment(VerticalAnchor value)
    {
        SetValue(ParagraphPropertyKind.FontAlignment, value);
    }

    public bool GetHangingPunctuation()
    {
        return (bool)GetValue(ParagraphPropertyKind.IsHangingPunctuationAllowed);
    }

    public void SetHangingPunctuation(bool value)
    {
        SetValue(ParagraphPropertyKind.IsHangingPunctuationAllowed, value);
    }

    public int GetTextIndentation()
    {
        return (int)GetValue(ParagraphPropertyKind.TextIdentation);
    }

    public void SetTextIndentation(int value)
    {
        SetValue(ParagraphPropertyKind.TextIdentation, value);
    }

    public bool GetLatinLineBreak()
    {
        return (bool)GetValue(ParagraphPropertyKind.IsLatinLineBreakAllowed);
    }

    public void SetLatinLineBreak(bool value)
    {
        SetValue(ParagraphPropertyKind.IsLatinLineBreakAllowed, value);
    }

    public int GetLeftMargin()
    {
        return (int)GetValue(ParagraphPropertyKind.LeftMargin);
    }

    public void SetLeftMargin(int value)
    {
        SetValue(ParagraphPropertyKind.LeftMargin, value);
    }

    public int GetRightMargin()
    {
        return (int)GetValue(ParagraphPropertyKind.RightMargin);
    }

    public void SetRightMargin(int value)
    {
        SetValue(ParagraphPropertyKind.RightMargin, value);
    }

    public bool GetRightToLeft()
    {
        return (bool)GetValue(ParagraphPropertyKind.RightToLeftFlowDirection);
    }

    public void SetRightToLeft(bool value)
    {
        SetValue(ParagraphPropertyKind.RightToLeftFlowDirection, value);
    }

    public RunProperties GetTabStops()
    {
        // Created on first request and then reused. There is no setter, so callers edit the
        // returned object.
        if (tabStops == null)
        {
            tabStops = new RunProperties();
        }

        return tabStops;
    }

    public IMetricCalculator GetLineSpacing()
    {
        // These reference-typed getters return null rather than throwing if the lookup yields
        // null.
        return (IMetricCalculator)GetValue(ParagraphPropertyKind.LineSpacing);
    }

    public void SetLineSpacing(IMetricCalculator value)
    {
        SetValue(ParagraphPropertyKind.LineSpacing, value);
    }

    public IMetricCalculator GetSpaceAfter()
    {
        return (IMetricCalculator)GetValue(ParagraphPropertyKind.SpaceAfter);
    }

    public void SetSpaceAfter(IMetricCalculator value)
    {
        SetValue(ParagraphPropertyKind.SpaceAfter, value);
    }

    public IMetricCalculator GetSpaceBefore()
    {
        return (IMetricCalculator)GetValue(ParagraphPropertyKind.SpaceBefore);
    }

    public void SetSpaceBefore(IMetricCalculator value)
    {
        SetValue(ParagraphPropertyKind.SpaceBefore, value);
    }

    internal sealed class ProviderAdapter : IPageProvider
    {
        private readonly ParagraphProperties owner;

        private readonly SignalBank bank;

        public ProviderAdapter(ParagraphProperties a, SignalBank b)
        {
            owner = a;
            bank = b;
        }

        public IPropertyBag3 GetPage()
        {
            // Resolved at each call from the owner's current indent level, not from the level at
            // construction.
            return bank.GetNodeAt(owner.GetIndentLevel()).values;
        }
    }
}
