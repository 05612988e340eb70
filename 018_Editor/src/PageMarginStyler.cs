/*
 * Builds the HTML element for a section's page margin area from a ZenbeMex page setup, and writes
 * paragraph rules to a StringBuilder. The parent writer must be an ISectionWriter. Process first
 * turns the section's margins into padding on the wrapped element, then passes the section body's
 * child nodes, that element and the first stylesheet to NodeCollectionProcessor. Create registers
 * one ElementRule for the paragraph returned by ezz, and WriteToBuilder runs the registered rules
 * only when ValidateTarget grants the requested permission.
 */
using System;
using System.Text;
using ZenbeMex = ZenbeMex;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class PageMarginStyler<TElement> : ElementWrapper<TElement> where TElement : Element3, new()
{
    private PageMarginStyler(IDocumentWriter parent, TElement element)
        : base(element, parent)
    {
    }

    private PageMarginStyler(IDocumentWriter parent)
        : base(parent)
    {
    }

    public override void WriteToBuilder(StringBuilder builder, EditPermission permission)
    {
        // Nothing is written when validation fails at this permission level.
        if (!ValidateTarget(ezq, TagName()).HasChildAtLevel(permission))
            return;

        this.ezx<ParagraphElement>(builder, paragraph => paragraph != null);
        for (int i = 0; i < ezs.Count; i++)
        {
            var rule = ezs[i] as ElementRule<ParagraphElement>;
            if (rule != null)
            {
                rule.WriteToBuilder(builder, permission);
            }
        }
    }

    internal override string TagName()
    {
        return StringResolver.bsm(-1069074400);
    }

    private ISectionWriter GetSectionWriter()
    {
        // An ezr that is not an ISectionWriter throws InvalidCastException naming that interface;
        // both ApplyMargins and Process rely on this lookup.
        var writer = ezr as ISectionWriter;
        if (writer == null)
            throw new InvalidCastException(string.Format(StringResolver.bsm(-1069183935), typeof(ISectionWriter)));
        return writer;
    }

    public static PageMarginStyler<TElement> Create(IDocumentWriter parent, TElement element)
    {
        var styler = new PageMarginStyler<TElement>(parent, element);
        ParagraphElement paragraph = styler.ezz<ParagraphElement>(item => item != null);
        if (paragraph != null)
        {
            styler.ezs.Add((IDocumentWriter)ElementRule<ParagraphElement>.Create(styler, paragraph));
        }
        return styler;
    }

    public static PageMarginStyler<TElement> CreateEmpty(IDocumentWriter parent)
    {
        return new PageMarginStyler<TElement>(parent);
    }

    private static void ApplyMargins(PageMarginStyler<TElement> styler)
    {
        ZenbeMex.PageSetup pageSetup = styler.GetSectionWriter().PageSetup();
        styler.ezq.GetAttributes().Add(new CssClassList(styler.TagName(), false));

        // Top and bottom padding are the margin minus the header or footer distance, floored at
        // zero. For example, a 72 pt top margin with a 36 pt header distance gives 36 pt, and a 20
        // pt margin with the same distance gives 0. Left and right use the margins as they are.
        double top = pageSetup.TopMargin - pageSetup.HeaderDistance;
        double bottom = pageSetup.BottomMargin - pageSetup.FooterDistance;
        var block = new DeclarationBlock(new DeclarationCollection((IOptionalValue)new PaddingValue(
            PaddingTop.FromLength(Length.FromValueWithUnit(top < 0d ? 0d : top, Length.Unit.Pt)),
            PaddingRight.FromLength(Length.FromValueWithUnit(pageSetup.RightMargin, Length.Unit.Pt)),
            BottomPaddingValue.die(Length.FromValueWithUnit(bottom < 0d ? 0d : bottom, Length.Unit.Pt)),
            PaddingLeft.FromLength(Length.FromValueWithUnit(pageSetup.LeftMargin, Length.Unit.Pt)))));
        styler.ezq.GetAttributes().ReplaceAttribute(block);
    }

    internal static ValueNode<TElement> ValidateTarget(TElement element, string className)
    {
        if (element == null || !string.IsNullOrEmpty(className) && !element.GetAttributes().GetClassList().Contains(className))
        {
            return ValueNode<TElement>.CreateNamed(element, EditPermission.None, StringResolver.bsm(-1069183997));
        }

        // Finds the first child paragraph that carries the required class and checks it with
        // ElementRule; when there is none, null is passed to the check.
        ValueNode<ParagraphElement> paragraphRule = ElementRule<ParagraphElement>.CheckCandidate(
            CollectionHelpers.Find<HtmlNode>(
                element.ChildElements(),
                node => node is ParagraphElement && node.GetAttributes().GetClassList().Contains(StringResolver.bsm(-1069183824)),
                null) as ParagraphElement,
            StringResolver.bsm(-1069183824));
        // An element with no child elements still passes, but as a Limited-permission named node
        // instead of Full.
        ValueNode<TElement> result = element.ChildElementCount() > 0
            ? ValueNode<TElement>.Create(element, EditPermission.Full)
            : ValueNode<TElement>.CreateNamed(element, EditPermission.Limited, StringResolver.bsm(-1069182990));
        result.AddChild((StyleNode)paragraphRule);
        return result;
    }

    internal void Process()
    {
        ApplyMargins(this);
        // Only the first stylesheet is used, so GetStylesheets must hold at least one entry.
        NodeCollectionProcessor.ProcessNodes(
            GetSectionWriter().GetSection().Body.GetChildNodes(ZenbeMex.NodeType.Any, false),
            ezq,
            GetStylesheets()[0]);
    }
}
