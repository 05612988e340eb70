/*
 * Connects a section element of the HTML tree with a ZenbeMex section in both directions. For HTML
 * to document, Create registers child writers for the layout, margin, paragraph and flow children
 * under the element. CreateRules then validates the element with ValidateSection, writes all child
 * writers into one string, loads it as a UTF-8 stream into a new ZenbeMex document and applies
 * page setup parsed from the section's attributes. For document to HTML, CreateFromSection stores
 * an existing section, and ApplyLayout writes its paper size, orientation and custom size back as
 * attributes before running the layout, margin, paragraph and rule helpers. ApplyPageSetup and
 * RewriteSectionProperties share the "'Size'_'orientation'" token and the width/min-height block
 * as their common format.
 */
using ZenbeMex;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using System;
using System.IO;
using System.Text;

internal sealed class SectionContainer<T0> : ElementWrapper<T0>, ISectionWriter, IDocumentWriter where T0 : Element3, new()
{
    /// <summary>
    /// Set only through WriteSection; PageSetup and Section read it, so a section must be written
    /// first, as CreateFromSection does.
    /// </summary>
    private ZenbeMex.Section section;

    private SectionContainer(IDocumentWriter parent, T0 value) : base(value, parent)
    {
    }

    private SectionContainer(IDocumentWriter parent, ZenbeMex.Section section)
         : base(parent)
    {
        WriteSection(section);
    }

    internal override string TagName => Constants.SectionNodeName;

    public override Document WordDocument { get; set; }

    public override void CreateRules(EditPermission permission)
    {
        // Stops before any document is built when the validation tree from ValidateSection does
        // not satisfy the requested permission.
        if (!ValidateSection(Element, TagName).HasChildAtLevel(permission))
        {
            throw new ArgumentException(String.Format(Resources.InvalidNestedNodeFormat, Constants.SectionElementName));
        }

        // The parent must be an IHtmlWriter because its Configure member is passed to the document
        // constructor below.
        IHtmlWriter htmlWriter = Parent as IHtmlWriter;
        if (htmlWriter == null)
        {
            throw new ArgumentException(String.Format(Resources.InvalidParentTypeFormat, typeof(IHtmlWriter)));
        }

        var dataBuilder = new StringBuilder();
        // Child writers append in list order, which Create fills as layout, margin, paragraph,
        // then flow.
        for (int i = 0; i < ChildWriters.Count; i++)
        {
            ChildWriters[i].WriteToBuilder(dataBuilder, permission);
        }

        using (var stream = new MemoryStream())
        using (var writer = new StreamWriter(stream, Encoding.UTF8))
        {
            writer.Write(dataBuilder.ToString());
            writer.Flush();
            // Rewinds the stream so the document reads the text from its start, since the flushed
            // writer leaves the position at the end.
            stream.Position = 0;

            var document = new ZenbeMex.Document(stream, htmlWriter.Configure);
            ServiceInvoker.ConfigureDocument(document, LicenseLoader2.IsLicensed());
            // Page setup is applied only after the document exists, and ApplyPageSetup reads it
            // from this element's attributes.
            ApplyPageSetup(new DocumentBuilder(document).PageSetup, this);
            WordDocument = document;
        }
    }

    internal static ValueNode<T0> ValidateSection(T0 node, string requiredClass)
    {
        // A null node, or one lacking the required class, gives a Denied root with no child
        // results; an empty requiredClass skips the class test.
        if (node == null || (!String.IsNullOrEmpty(requiredClass) && !node.GetAttributes().GetClassList().Contains(requiredClass)))
        {
            return ValueNode<T0>.CreateNamed(node, EditPermission.Denied, Resources.InvalidNodePropertiesSet);
        }

        // Each lookup takes a child of the given type that also carries the matching class, or
        // null when none does.
        HtmlNode layoutNode = CollectionHelpers.Find<HtmlNode>(node.ChildElements,
            child => child is ContainerElement2 && child.GetAttributes().GetClassList().Contains(Constants.PageLayoutClassName), null);
        HtmlNode flowNode = CollectionHelpers.Find<HtmlNode>(node.ChildElements,
            child => child is FlowContainer && child.GetAttributes().GetClassList().Contains(Constants.DivisionNodeName), null);
        HtmlNode paragraphNode = CollectionHelpers.Find<HtmlNode>(node.ChildElements,
            child => child is ParagraphElement && child.GetAttributes().GetClassList().Contains(Constants.ParagraphClassName), null);
        ElementContainer marginSetter = CollectionHelpers.Find<HtmlNode>(node.ChildElements,
            child => child is ElementContainer && child.GetAttributes().GetClassList().Contains(Constants.PageMarginSetterRuleName), null) as ElementContainer;

        ValueNode<ContainerElement2> layoutResult = PageLayout<ContainerElement2>.Select(layoutNode as ContainerElement2, Constants.PageLayoutClassName);
        ValueNode<FlowContainer> flowResult = PageLayout<FlowContainer>.Select(flowNode as FlowContainer, Constants.DivisionNodeName);
        ValueNode<ParagraphElement> paragraphResult = ElementRule<ParagraphElement>.CheckCandidate(paragraphNode as ParagraphElement, Constants.ParagraphClassName);
        ValueNode<ElementContainer> marginResult = PageMarginStyler<ElementContainer>.ValidateTarget(marginSetter, Constants.PageMarginSetterRuleName);

        // The root is Granted only when the node has at least one child, and the four child
        // results are attached in either case.
        ValueNode<T0> result = node.ChildElementCount > 0
            ? ValueNode<T0>.Create(node, EditPermission.Granted)
            : ValueNode<T0>.CreateNamed(node, EditPermission.Denied, Resources.MissingRuleFormat);

        result.AddChild(layoutResult);
        result.AddChild(flowResult);
        result.AddChild(paragraphResult);
        result.AddChild(marginResult);

        return result;
    }

    public static SectionContainer<T0> Create(IDocumentWriter parent, LineBreak value)
    {
        var section = new SectionContainer<T0>(parent, (object)value as T0);

        // Children are matched here by type only, without the class checks used in
        // ValidateSection, and an absent child adds no writer.
        ContainerElement2 layoutNode = section.FindChild<ContainerElement2>(child => child != null);
        if (layoutNode != null)
        {
            section.ChildWriters.Add(PageLayout<ContainerElement2>.Create(section, layoutNode));
        }

        ElementContainer marginNode = section.FindChild<ElementContainer>(child => child != null);
        if (marginNode != null)
        {
            section.ChildWriters.Add(PageMarginStyler<ElementContainer>.Create(section, marginNode));
        }

        ParagraphElement paragraphNode = section.FindChild<ParagraphElement>(child => child != null);
        if (paragraphNode != null)
        {
            section.ChildWriters.Add(StyledBlockElement<ParagraphElement>.Create(section, paragraphNode));
        }

        FlowContainer flowNode = section.FindChild<FlowContainer>(child => child != null);
        if (flowNode != null)
        {
            section.ChildWriters.Add(PageRule<FlowContainer>.Create(section, flowNode));
        }

        return section;
    }

    internal static void ApplyPageSetup(PageSetup pageSetup, SectionContainer<T0> section)
    {
        string data = section.Element.GetAttributes().GetAttributeValue(Constants.PageSetupRuleName);
        // With an empty value the document keeps its default page setup.
        if (data == String.Empty)
        {
            return;
        }

        var fragments = data.Split('_');

        // For example, "'Letter'_'landscape'" splits into "'Letter'" and "'landscape'", giving
        // PaperSize.Letter and Orientation.Landscape.
        PaperSize paperSize = ConvertPaperKind(fragments[0]);
        pageSetup.PaperSize = paperSize;
        pageSetup.Orientation = ConvertPageOrientation(fragments[1]);

        Predicate<ElementContainer> marginSetterPredicate = (node) => node != null;
        Predicate<ContainerElement2> headerDistPredicate = (node) => node != null;
        Predicate<FlowContainer> footerDistPredicate = (node) => node != null;

        // A missing margin child throws, while a missing flow or layout child below returns with
        // only size and orientation set.
        ElementContainer marginValue = section.FindChild<ElementContainer>(marginSetterPredicate);
        if (marginValue == null)
        {
            throw new System.ArgumentNullException(Constants.PageMarginSetterRuleName, String.Format(Resources.MissingRuleFormat, Constants.PageMarginSetterTypeName));
        }

        FlowContainer footerDistance = section.FindChild<FlowContainer>(footerDistPredicate);
        if (footerDistance == null)
        {
            return;
        }

        ContainerElement2 headerDistance = section.FindChild<ContainerElement2>(headerDistPredicate);
        if (headerDistance == null)
        {
            return;
        }

        DeclarationBlock propertyMarginValue = marginValue.GetAttributes()[Constants.ValueKey] as DeclarationBlock;
        DeclarationBlock propertyFooterDistance = footerDistance.GetAttributes()[Constants.ValueKey] as DeclarationBlock;
        DeclarationBlock propertyHeaderDistance = headerDistance.GetAttributes()[Constants.ValueKey] as DeclarationBlock;
        if (propertyMarginValue == null || propertyHeaderDistance == null || propertyFooterDistance == null)
        {
            return;
        }

        PaddingValue typeMarginValue = propertyMarginValue.Declarations.GetDeclaration<PaddingValue>();
        PaddingValue typeFooterDistance = propertyFooterDistance.Declarations.GetDeclaration<PaddingValue>();
        PaddingValue typeHeaderDistance = propertyHeaderDistance.Declarations.GetDeclaration<PaddingValue>();
        if (typeMarginValue == null)
        {
            return;
        }

        // A missing padding declaration on the layout or flow child counts as a distance of 0.
        var headerDistanceFloatValue = typeHeaderDistance != null ? typeHeaderDistance.GetTopPadding().GetValue().GetLength().FloatValue : 0f;
        var footerDistanceFloatValue = typeFooterDistance != null ? typeFooterDistance.GetBottomPadding().GetValue().GetLength().FloatValue : 0f;
        pageSetup.HeaderDistance = headerDistanceFloatValue;
        pageSetup.FooterDistance = footerDistanceFloatValue;
        // Margins include the header and footer distances: a top padding of 72 with a header
        // distance of 36 gives a top margin of 108.
        pageSetup.BottomMargin = typeMarginValue.GetBottomPadding().GetValue().GetLength().FloatValue + footerDistanceFloatValue;
        pageSetup.LeftMargin = typeMarginValue.GetLeftPadding().GetValue().GetLength().FloatValue;
        pageSetup.RightMargin = typeMarginValue.GetRightPadding().GetValue().GetLength().FloatValue;
        pageSetup.TopMargin = typeMarginValue.GetTopPadding().GetValue().GetLength().FloatValue + headerDistanceFloatValue;

        // Explicit page dimensions are read only for custom paper; named sizes keep the dimensions
        // ZenbeMex assigns to them.
        if (paperSize != PaperSize.Custom)
        {
            return;
        }

        // The custom page size comes from the width and min-height declarations in the element's
        // own value block.
        DeclarationBlock mediaProperty = section.Element.GetAttributes()[Constants.ValueKey] as DeclarationBlock;
        if (mediaProperty == null)
        {
            return;
        }

        CssWidth propertyWidth = mediaProperty.Declarations.GetDeclaration<CssWidth>();
        MinHeight propertyHeight = mediaProperty.Declarations.GetDeclaration<MinHeight>();
        // On non-portrait pages the width and min-height swap roles, mirroring
        // RewriteSectionProperties.
        pageSetup.PageHeight = (pageSetup.Orientation != Orientation.Portrait ? propertyWidth.IsLength : propertyHeight.GetLength).FloatValue;
        pageSetup.PageWidth = (pageSetup.Orientation != Orientation.Portrait ? propertyHeight.GetLength : propertyWidth.IsLength).FloatValue;
    }

    private static Orientation ConvertPageOrientation(string value)
    {
        switch (value)
        {
            // Values are matched with their single quotes and case-sensitively, and anything else
            // falls back to Portrait.
            case "'landscape'": return Orientation.Landscape;
            case "'portrait'": return Orientation.Portrait;
        }

        return Orientation.Portrait;
    }

    private static PaperSize ConvertPaperKind(string value)
    {
        switch (value)
        {
            case "'A3'": return PaperSize.A3;
            case "'A5'": return PaperSize.A5;
            case "'Letter'": return PaperSize.Letter;
            case "'B4'": return PaperSize.B4;
            case "'B5'": return PaperSize.B5;
            case "'Executive'": return PaperSize.Executive;
            case "'Folio'": return PaperSize.Folio;
            case "'Ledger'": return PaperSize.Ledger;
            case "'Legal'": return PaperSize.Legal;
            case "'EnvelopeDL'": return PaperSize.EnvelopeDL;
            case "'Quarto'": return PaperSize.Quarto;
            case "'Statement'": return PaperSize.Statement;
            case "'Tabloid'": return PaperSize.Tabloid;
            case "'Paper10x14'": return PaperSize.Paper10x14;
            case "'Paper11x17'": return PaperSize.Paper11x17;
            case "'Custom'": return PaperSize.Custom;
        }

        // Any unlisted name, including "'A4'", falls back to A4.
        return PaperSize.A4;
    }

    public static SectionContainer<T0> CreateFromSection(IDocumentWriter parent, ZenbeMex.Section section)
    {
        // No child writers are registered on this path; ApplyLayout creates the helpers from the
        // section instead.
        return new SectionContainer<T0>(parent, section);
    }

    /// <summary>
    /// Writes the section class and a "'PaperSize'_'orientation'" token built from the quoted enum
    /// names, with the orientation lowercased, which is the form ApplyPageSetup later splits on the
    /// underscore.
    /// </summary>
    private static void RewriteSectionProperties(SectionContainer<T0> section)
    {
        ZenbeMex.PageSetup pageSetup = section.PageSetup;

        section.Element.GetAttributes().Add(new CssClassList(section.TagName, false));
        section.Element.GetAttributes().Add(NamedToken.Create($"'{pageSetup.PaperSize}'_'{pageSetup.Orientation.ToString().ToLowerInvariant()}'"));

        // Named sizes stop here, so only custom paper gets an explicit size block.
        if (pageSetup.PaperSize != PaperSize.Custom)
        {
            return;
        }

        // A landscape page 842 wide and 595 high is stored as width 595 and min-height 842, which
        // ApplyPageSetup reads back unchanged.
        Length width = Length.FromValueWithUnit(
            (pageSetup.Orientation == Orientation.Portrait ? pageSetup.PageWidth : pageSetup.PageHeight), Length.Unit.Pt);
        var size = CssWidth.FromLength(width);

        Length height = Length.FromValueWithUnit(
            (pageSetup.Orientation == Orientation.Portrait ? pageSetup.PageHeight : pageSetup.PageWidth), Length.Unit.Pt);
        var minHeight = MinHeight.Create(height);

        var propertyMedia = new DeclarationBlock(new DeclarationCollection(size) { minHeight });
        // ApplyPageSetup reads this block back as the element's DeclarationBlock to restore custom
        // dimensions.
        section.Element.GetAttributes().ReplaceAttribute(propertyMedia);
    }

    public ZenbeMex.PageSetup PageSetup => Section.PageSetup;

    public ZenbeMex.Section Section => section;

    public void WriteSection(ZenbeMex.Section value)
    {
        section = value;
    }

    internal bool IsSingleSection()
    {
        IHtmlWriter htmlWriter = Parent as IHtmlWriter;
        // True only when the parent is an IHtmlWriter with ConfigureEnabled set.
        return htmlWriter != null && htmlWriter.ConfigureEnabled;
    }

    internal void ApplyLayout(int index)
    {
        // Requires a section from WriteSection, since the PageSetup read here goes through
        // Section.
        RewriteSectionProperties(this);

        // StyleSheets must hold at least one entry, and the same first style sheet is passed to
        // NoteConverter at the end.
        HeaderImageInserter.InsertHeaderImages(Section, index, Element, StyleSheets[0]);
        PageLayout<ContainerElement2> pageLayout = PageLayout<ContainerElement2>.Create(this);
        PageMarginStyler<ElementContainer> marginStyler = PageMarginStyler<ElementContainer>.CreateEmpty(this);
        StyledBlockElement<ParagraphElement> paragraphStyler = StyledBlockElement<ParagraphElement>.CreateForParent(this);
        PageRule<FlowContainer> pageRule = PageRule<FlowContainer>.CreateFromParent(this);

        pageLayout.Apply();
        marginStyler.Process();
        paragraphStyler.ApplyMargins();
        pageRule.Apply();

        NoteConverter.StoreNoteOptions(Element, StyleSheets[0], PageSetup);
    }
}
