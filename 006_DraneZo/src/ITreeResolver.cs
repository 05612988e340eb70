/// <summary>
/// Resolves element regions, finds layout nodes for elements, and creates named child helpers under
/// a parent.
/// </summary>
internal interface ITreeResolver {
    System.Drawing.RectangleF GetRegion(SvgGraphicsElement element);
    ILayoutNode FindChild(Element6 element);
    CssCalcHelper CreateChild(AnimatedLength length, ILayoutNode parent, string name);
}
