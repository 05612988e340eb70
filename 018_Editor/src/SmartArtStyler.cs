/// <summary>
/// Turns the wrapped node into a SmartArt shape: BindText adds the shape, clears the nodes it came
/// with, applies quick style, color style and fill, then binds a chain of child elements as shapes
/// of their own. The created SmartArt is kept in a field for GetSmartArt; if the added shape is not
/// SmartArt, binding stops there.
/// </summary>
internal sealed class SmartArtStyler : ShapeFactoryBase, ISlideTextBinder {

    private Aspose.Slides.SmartArt.ISmartArt smartArt;

    public SmartArtStyler(ShapeBase2 shape, NodeWrapper node) : base(shape, node) {
    }
    internal Aspose.Slides.SmartArt.ISmartArt GetSmartArt() {
        return smartArt;
    }
    private void SetSmartArt(Aspose.Slides.SmartArt.ISmartArt value) {
        smartArt = value;
    }

    public void BindText(Aspose.Slides.ISlideComponent component, Aspose.Slides.ITextFrame textFrame = null) {
        SetSmartArt((object)ShapeFactoryBase.AddAutoShape((ShapeFactoryBase)this) as Aspose.Slides.SmartArt.ISmartArt);
        if ((object)GetSmartArt() == null) {
            return;
        }
        // Removal runs from the last index down so the remaining indexes stay valid as nodes
        // disappear.
        for (int i = GetSmartArt().AllNodes.Count - 1; i >= 0; i--) {
            GetSmartArt().AllNodes.RemoveNode(GetSmartArt().AllNodes[i]);
        }
        GetSmartArt().QuickStyle = GetSmartArtQuickStyle();
        GetSmartArt().ColorStyle = GetSmartArtColor();
        FillApplier.ApplyFill(((Aspose.Slides.IShape)GetSmartArt()).FillFormat, this);
        {
            Element3 element = (object)GetShape().FirstElementChild() as Element3;
            if (element == null) {
                return;
            }
            {
                INamedValue platform = PlatformKind.FindMatching(element);
                // Children are bound only when the first child element matches a platform whose
                // name equals the resolved string, ignoring case.
                if (platform == null || !platform.__neff3ce5aaf12129c92b7d90b().Equals(StringResolver.bsm(-1069100844), System.StringComparison.InvariantCultureIgnoreCase)) {
                    return;
                }
                element = (object)element.FirstElementChild() as Element3;
                // Each step moves to the current element's first child, so this follows one chain
                // downward and stops at the first child that is not an Element3.
                for (; element != null; element = (object)((NodeWrapper)element).FirstChild() as Element3) {
                    ShapeFactoryBase.CreateShape((ShapeBase2)this, element).BindText(null, null);
                }
            }
        }
    }
}
