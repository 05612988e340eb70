/// <summary>
/// Wraps an element of type T0 as a "col" block for a document writer. WriteToBuilder writes
/// filtered children only when the element's rule permits children at the given permission.
/// ApplyMargins turns the page setup's left and right margins into padding on the element and needs
/// a writer that is an ISectionWriter.
/// </summary>
internal sealed class StyledBlockElement<T0> : ElementWrapper<T0> where T0 : Element3, new()
{
    private StyledBlockElement(IDocumentWriter writer, T0 element) : base(element, writer)
    {
    }
    private StyledBlockElement(IDocumentWriter writer) : base(writer)
    {
    }
    internal static StyledBlockElement<T0> Create(IDocumentWriter writer, T0 element)
    {
        return new StyledBlockElement<T0>(writer, element);
    }
    public override void WriteToBuilder(System.Text.StringBuilder builder, EditPermission permission)
    {
        // This is the same rule that CreateRules returns; when it has no child at this permission
        // level, nothing is written.
        if (!ElementRule<T0>.CheckCandidate(Element, TagName).HasChildAtLevel(permission))
        {
            return;
        }
        // Only non-null GenericBlockElement children that have no first child and a null As()
        // result are written.
        System.Predicate<GenericBlockElement> filter = block => block != null &&
            ((NodeWrapper)block).FirstChild() == null && ((NodeWrapper)block).As() == null;
        this.WriteChildren<GenericBlockElement>(builder, filter);
    }
    internal override string TagName
    {
        get
        {
            return "col";
        }
    }
    public override StyleNode CreateRules(EditPermission permission)
    {
        return ElementRule<T0>.CheckCandidate(Element, TagName);
    }
    private ISectionWriter GetSectionWriter()
    {
        // ApplyMargins fails with InvalidCastException when the writer is not an ISectionWriter.
        ISectionWriter sectionWriter = Writer as ISectionWriter;
        if (sectionWriter == null)
        {
            throw new System.InvalidCastException(string.Format("Only cell elements of type '{0}' are allowed as a parent " + "of this Col element.", typeof(ISectionWriter)));
        }
        return sectionWriter;
    }
    internal static StyledBlockElement<T0> CreateForParent(IDocumentWriter writer)
    {
        return new StyledBlockElement<T0>(writer);
    }
    private static void ApplyMarginsCore(StyledBlockElement<T0> target)
    {
        ZenbeMex.PageSetup pageSetup = target.GetSectionWriter().GetPageSetup();
        target.Element.GetAttributes().Add((INamedValue)new CssClassList(target.TagName, false));
        // Top and bottom padding are zero, while left and right padding take the page margins in
        // points, so a right margin of 72 gives 72pt. Margin-top is also set to zero.
        DeclarationBlock block = new DeclarationBlock(new DeclarationCollection((IOptionalValue)new PaddingValue(PaddingTop.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero), PaddingRight.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(pageSetup.RightMargin, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Pt)), BottomPaddingValue.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero), PaddingLeft.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(pageSetup.LeftMargin, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Pt)))){(IOptionalValue)MarginTop.Zero});
        target.Element.GetAttributes().ReplaceAttribute((INamedValue)block);
    }
    internal void ApplyMargins()
    {
        StyledBlockElement<T0>.ApplyMarginsCore(this);
    }
}
