/*
 * Wraps an Element3-derived element together with an IDocumentWriter to turn a section's page
 * setup into styling on that element. Apply first styles the element from the writer's PageSetup,
 * then synchronises footers between the section, the element and the first entry of
 * WordDocument(). Both steps need the writer to be an ISectionWriter, otherwise GetSectionWriter
 * throws. CreateRules asks Select whether the element, identified by the wrapper's TagName used as
 * a class, may be edited.
 */
using System;
using ZenbeMex;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class PageLayout<T0> : ElementWrapper<T0> where T0 : Element3, new()
{
    private PageLayout(IDocumentWriter writer, T0 element) : base(element, writer)
    {
    }

    private PageLayout(IDocumentWriter writer) : base(writer)
    {
    }

    public static PageLayout<T0> Create(IDocumentWriter writer, T0 element)
    {
        return new PageLayout<T0>(writer, element);
    }

    public static PageLayout<T0> Create(IDocumentWriter writer)
    {
        return new PageLayout<T0>(writer);
    }

    /// <summary>
    /// Tags the element with a class equal to TagName, then replaces its declaration block. Top
    /// padding is the header distance, left and right padding are the margins and bottom padding is
    /// zero, all in points. Max-height is 40% of the page height, so a 792 pt page gives 316.8 pt.
    /// </summary>
    private static void ApplyPageStyle(PageLayout<T0> layout)
    {
        PageSetup pageSetup = layout.GetSectionWriter().PageSetup;
        layout.Element.GetAttributes().Add(new CssClassList(layout.TagName, false));
        DeclarationBlock block = new DeclarationBlock(
            new DeclarationCollection(
                new PaddingValue(
                    PaddingTop.FromLength(Length.FromValueWithUnit(pageSetup.HeaderDistance, Length.Unit.Point)),
                    PaddingRight.FromLength(Length.FromValueWithUnit(pageSetup.RightMargin, Length.Unit.Point)),
                    BottomPaddingValue.FromLength(Length.UnitlessZero),
                    PaddingLeft.FromLength(Length.FromValueWithUnit(pageSetup.LeftMargin, Length.Unit.Point))))
            {
                MaxHeight.FromLength(Length.FromValueWithUnit(pageSetup.PageHeight * 0.4, Length.Unit.Point))
            });
        layout.Element.GetAttributes().ReplaceAttribute(block);
    }

    /// <summary>
    /// Refuses editing, each case with its own name, when the element is null, when a non-empty
    /// className is absent from its class list, or when it has no element children. A null or empty
    /// className skips the class test.
    /// </summary>
    internal static ValueNode<T0> Select(T0 element, string className)
    {
        if (element == null || !string.IsNullOrEmpty(className) && !element.GetAttributes().GetClassList().Contains(className))
        {
            return ValueNode<T0>.CreateNamed(element, EditPermission.NotAllowed, StringResolver.GetString(-1069183997));
        }
        if (element.ChildElementCount() <= 0)
        {
            return ValueNode<T0>.CreateNamed(element, EditPermission.NotAllowed, StringResolver.GetString(-1069182990));
        }
        return ValueNode<T0>.Create(element, EditPermission.Allowed);
    }

    internal override string TagName
    {
        get { return StringResolver.GetString(-1069094401); }
    }

    /// <summary>
    /// The permission argument is not used; Select alone decides.
    /// </summary>
    public override StyleNode CreateRules(EditPermission permission)
    {
        return Select(Element, TagName);
    }

    private ISectionWriter GetSectionWriter()
    {
        ISectionWriter sectionWriter = Writer as ISectionWriter;
        if (sectionWriter == null)
        {
            throw new InvalidCastException(string.Format(StringResolver.GetString(-1069183935), typeof(ISectionWriter)));
        }
        return sectionWriter;
    }

    internal void Apply()
    {
        ApplyPageStyle(this);
        HeaderFooterSynchronizer.SyncFooters(GetSectionWriter().Section, Element, WordDocument()[0]);
    }
}
