/// <summary>
/// Holds two colors, two LayoutBox objects and a border, attached to a tree of ParentContext
/// scopes. The constructor creates its own StyleScope, named by GetElementName and linked to the
/// given parent. It hands that scope to both boxes through GetContext, so they sit one level below
/// this item.
/// </summary>
internal sealed class ColorGradientSource : CollectionItem {
    private ParentContext scope;
    private LayoutBox primaryBrush;
    private LayoutBox secondaryBrush;
    private System.Drawing.Color primaryColor;
    private System.Drawing.Color secondaryColor;
    private BorderFormat border;
    public ColorGradientSource(ParentContext parent) {
        // The scope must be assigned before the boxes are built, because GetContext returns it;
        // any earlier call would pass null.
        scope = new ColorGradientSource.StyleScope(this, parent);
        primaryBrush = new LayoutBox(GetContext());
        secondaryBrush = new LayoutBox(GetContext());
    }
    public LayoutBox GetPrimaryBrush() {
        return primaryBrush;
    }
    public LayoutBox GetSecondaryBrush() {
        return secondaryBrush;
    }
    public System.Drawing.Color GetPrimaryColor() {
        return primaryColor;
    }
    public void SetPrimaryColor(System.Drawing.Color value) {
        primaryColor = value;
    }
    public System.Drawing.Color GetSecondaryColor() {
        return secondaryColor;
    }
    public void SetSecondaryColor(System.Drawing.Color value) {
        secondaryColor = value;
    }
    public BorderFormat GetBorder() {
        return border;
    }
    public void SetBorder(BorderFormat value) {
        border = value;
    }
    /// <summary>
    /// Always reports false.
    /// </summary>
    internal bool IsHidden3() {
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override ParentContext GetContext() {
        return scope;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetElementName() {
        return StringTable.GetString2(-231445807);
    }
    /// <summary>
    /// A context node named after the owner's element name; the one-argument form has no parent.
    /// </summary>
    internal sealed class StyleScope : ParentContext {
        private ColorGradientSource owner;
        internal StyleScope(ColorGradientSource owner, ParentContext parent) : base(owner.GetElementName(), parent) {
            this.owner = owner;
        }
        internal StyleScope(ColorGradientSource owner) : this(owner, (ParentContext)null) {
        }
    }
}
