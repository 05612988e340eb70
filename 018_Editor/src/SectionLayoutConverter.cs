using System;
using System.Text;
using ZenbeMex;

/// <summary>
/// Converts a section and its page layout.
/// </summary>
/// <typeparam name="TNode">Type of the section node.</typeparam>
internal sealed partial class SectionLayoutConverter<TNode> : ElementConverterBase<TNode> where TNode : ElementNodeBase, new()
{
    private SectionLayoutConverter(Context parent, TNode node) : base(node, parent)
    {
    }

    private SectionLayoutConverter(Context parent) : base(parent)
    {
    }

    /// <summary>
    /// Writes the section content followed by its fields.
    /// </summary>
    /// <param name="builder">String builder.</param>
    /// <param name="options">Format options.</param>
    public override void WriteContent(StringBuilder builder, FormatOptions options)
    {
        // If the section check fails, nothing is written, not even the fields.
        if (!cue(node, GetElementName()).hkz(options))
        {
            return;
        }

        // FieldItem children are left out here and written afterwards through their writers, so
        // fields always follow the other content.
        AppendFilteredChildren<FieldItem>(builder, field => field != null);
        foreach (Context child in children)
        {
            if (child is ElementWriter<FieldItem>)
            {
                child.WriteContent(builder, options);
            }
        }
    }

    /// <summary>
    /// Gets the element name.
    /// </summary>
    /// <returns>Name of the element.</returns>
    internal override string GetElementName()
    {
        return StringTable.Lookup(2080135069);
    }

    private ISectionHolder GetSectionHolder()
    {
        var holder = parent as ISectionHolder;
        if (holder == null)
        {
            // The parent must implement ISectionHolder, or every page-setup and section access
            // throws.
            throw new InvalidCastException(string.Format(StringTable.Lookup(2080130650), typeof(ISectionHolder)));
        }

        return holder;
    }

    /// <summary>
    /// Creates a converter for the node.
    /// </summary>
    /// <param name="parent">Parent context.</param>
    /// <param name="node">Section node.</param>
    /// <returns>A new converter.</returns>
    public static SectionLayoutConverter<TNode> Create(Context parent, TNode node)
    {
        var converter = new SectionLayoutConverter<TNode>(parent, node);
        // Only the first FieldItem child gets a writer.
        FieldItem field = converter.FindFirstChild<FieldItem>(item => item != null);
        if (field != null)
        {
            converter.children.Add(ElementWriter<FieldItem>.Create(converter, field));
        }

        return converter;
    }

    /// <summary>
    /// Creates a converter that builds its own node.
    /// </summary>
    /// <param name="parent">Parent context.</param>
    /// <returns>A new converter.</returns>
    public static SectionLayoutConverter<TNode> CreateWrapper(Context parent)
    {
        return new SectionLayoutConverter<TNode>(parent);
    }

    private static void ApplyPageMargins(SectionLayoutConverter<TNode> converter)
    {
        PageSetup pageSetup = converter.GetSectionHolder().PageSetup;
        converter.node.bbk().Add(new StringSet(converter.GetElementName(), false));
        // Top and bottom padding are the margin minus the header or footer distance, clamped at
        // zero. For example, 72 and 36 give 36pt, and 20 and 36 give 0. Left and right use the
        // margins as they are.
        var declarations = new DeclarationCollection(new nw(
            PaddingTop.bva(CssValue.czn(pageSetup.TopMargin - pageSetup.HeaderDistance < 0d ? 0d : pageSetup.TopMargin - pageSetup.HeaderDistance, CssValue.nq.Points)),
            aqo.gox(CssValue.czn(pageSetup.RightMargin, CssValue.nq.Points)),
            PaddingBottomValue.cit(CssValue.czn(pageSetup.BottomMargin - pageSetup.FooterDistance < 0d ? 0d : pageSetup.BottomMargin - pageSetup.FooterDistance, CssValue.nq.Points)),
            PaddingLeftValue.fsj(CssValue.czn(pageSetup.LeftMargin, CssValue.nq.Points))));
        var options = new RequestOptions(declarations);
        kn.cpw(pageSetup.Borders, declarations);
        converter.node.bbk().fcc(options);
    }

    /// <summary>
    /// Writes the node into the section of the document.
    /// </summary>
    /// <param name="flag">Flag passed to the body writer.</param>
    internal void ApplyToDocument(bool flag)
    {
        // Margins and borders are stored on the node before the body is written from it.
        ApplyPageMargins(this);
        // Items[0] requires at least one list in the collection.
        aw.bdq(GetSectionHolder().Section, node, Items[0]);
        // Body nodes are taken before the section is reset and rewritten.
        NodeCollection bodyNodes = GetSectionHolder().Section.Body.GetChildNodes(NodeType.Any, false);
        wi.ecq(GetSectionHolder().Section, new sl());
        wi.ecq(bodyNodes, node, Items[0], flag);
        wi.ecr(GetSectionHolder().Section);
    }

    /// <summary>
    /// Writes the node into the given section.
    /// </summary>
    /// <param name="flag">Flag passed to the body writer.</param>
    /// <param name="section">Target section.</param>
    internal void ApplyToSection(bool flag, Section section)
    {
        NodeCollection bodyNodes = section.Body.GetChildNodes(NodeType.Any, false);
        ElementNodeBase target = node;
        // When this check passes, the content goes through a new ContentNode instead of node
        // itself.
        if (aw.bdq(section))
        {
            target = new ContentNode();
            node.__n814e3c8b0d39b0769223e833<ElementNodeBase>(target);
            aw.bdq(section, target, Items[0]);
        }

        wi.ecq(section, new sl());
        wi.ecq(bodyNodes, target, Items[0], flag);
        wi.ecr(section);
    }
}
