/// <summary>
/// Holds a style, a layout and an ordered list of ohm items, and exposes them as two attributes
/// plus one child entry per item. GetItems returns the live list, so items added through it appear
/// in the child entries in list order.
/// </summary>
internal sealed class StructuredSection : ElementBase5 {
    private kaa style;
    private zam layout;
    private System.Collections.Generic.List<ohm> items = new System.Collections.Generic.List<ohm>();
    public StructuredSection() {
    }
    public System.Collections.Generic.List<ohm> GetItems() {
        return items;
    }
    public kaa GetStyle() {
        return style;
    }
    public void SetStyle(kaa value) {
        style = value;
    }
    public zam GetLayout() {
        return layout;
    }
    public void SetLayout(zam value) {
        layout = value;
    }
    public TextAttribute[] BuildFieldEntries() {
        System.Collections.Generic.List<TextAttribute> entries = new System.Collections.Generic.List<TextAttribute>();
        // Both attributes are emitted even when style or layout is still null.
        entries.Add(new TextAttribute(StringTable.bjbg(391544068), (IIdentified)style));
        entries.Add(new TextAttribute(StringTable.bjbg(391544105), (IIdentified)layout));
        return entries.ToArray();
    }
    public ChildNode[] BuildItemEntries() {
        System.Collections.Generic.List<ChildNode> entries = new System.Collections.Generic.List<ChildNode>();
        foreach (ohm item in GetItems()) {
            entries.Add(new ChildNode(StringTable.bjbg(391544101), (ElementBase5)item));
        }
        return entries.ToArray();
    }
}
