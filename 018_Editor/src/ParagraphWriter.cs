/*
 * Writes a tree of elements into the paragraphs of a slide text frame. Each writer builds a
 * Resolver from style blocks matched to its shape, then WriteParagraphs walks down the element
 * chain: nodes tagged "NULL" become paragraphs formatted from that resolver and filled by
 * PortionBuilder, flow elements go to EmitSubcontainer for bulleted paragraphs, and other nodes
 * start a nested writer with its own resolver.
 */
using System;

using org = Aspose.Slides;


internal sealed partial class ParagraphWriter : ShapeBase2
{
    private readonly org.ITextFrame frame;


    public ParagraphWriter(ShapeBase2 oldctxt, NodeWrapper def, org.ITextFrame frame) : base(oldctxt, def)
    {
        this.frame = frame;
        // The resolver must be set here, before WriteParagraphs, because every paragraph and
        // bullet format reads from it.
        this.Resolver = ExtractContext(this);
    }

    private static Resolver ExtractContext(ShapeBase2 ctxt)
    {
        StyleBlock decorating;

        var context = new Resolver();

        var subContainer = ctxt.GetSubcontainer();
        // Without a shape there are no aliases or attributes to look up, so an empty resolver is
        // returned.
        if (ctxt.GetShape() == null) { return context; }


        if (context.GetFlag())
        {
            var aliases = new IdSelector(@"web-principal");
            // Every lookup passes false as the second indexer argument and skips a null result, so
            // missing style blocks are simply ignored.
            decorating = subContainer[aliases.ToString(), false];
            if (decorating != null)
            {
                context.AddItem(decorating.GetContents());
            }
        }

        if (ctxt.GetShape().GetAttributes().LogicalGroup().Aliases() != null)
        {
            foreach (string alias in ctxt.GetShape().GetAttributes().LogicalGroup().Aliases())
            {
                var alias8 = new IdSelector(alias);
                decorating = subContainer[alias8.ToString(), false];
                if (decorating != null)
                {
                    context.AddItem(decorating.GetContents());
                }

                // Aliases beginning with "xml-", in any case, are also looked up under two
                // namespaced selector forms, after the plain id selector.
                if (alias.ToLower().StartsWith("xml-"))
                {
                    var specific = SelectorParser.Parse("{NAMESPACE-PRESENTATION}" + alias);
                    decorating = subContainer[specific.ToString(), false];
                    if (decorating != null)
                    {
                        context.AddItem(decorating.GetContents());
                    }

                    var css = SelectorParser.Parse("{NAMESPACE-CSS}" + alias);
                    decorating = subContainer[css.ToString(), false];
                    if (decorating != null)
                    {
                        context.AddItem(decorating.GetContents());
                    }
                }
            }
        }

        // The shape's own "table" block is added last, after all alias-based blocks.
        var normative = (DeclarationBlock)ctxt.GetShape().GetAttributes().AsBlock("table");
        if (normative != null)
        {
            context.AddItem(normative.Declarations());
        }

        return context;
    }


    /// <summary>
    /// Walks from the writer's element down through first children, one node per step, not across
    /// siblings; lvl reaches only bullet paragraphs, and nested writers start again at level 0.
    /// </summary>
    public void WriteParagraphs(short lvl)
    {
        // Go over each node
        for (var bot = (Element3)GetElement(); bot != null; bot = (Element3)bot.FirstChild())
        {
            if (bot.GetTagName().Equals("NULL"))
            {
                org.IParagraph output = new org.Paragraph();
                this.frame.Paragraphs.Add(output);

                // Apart from direction, all format values come from the writer's resolver, not the
                // node, so every "NULL" node under one writer gets the same paragraph format.
                var op = this.Resolver.Attributes;
                output.ParagraphFormat.Alignment = op.GetTextAlignment();
                output.ParagraphFormat.Indent = op.GetLineIndent();
                output.ParagraphFormat.MarginLeft = op.GetSpacingBefore();
                output.ParagraphFormat.MarginRight = op.GetSpacingAfter();
                output.ParagraphFormat.SpaceBefore = op.GetMarginLeft();
                output.ParagraphFormat.SpaceAfter = op.GetMarginRight();
                output.ParagraphFormat.SpaceWithin = op.GetTextIndent();
                var tra = bot.GetAttributes().AsBlock("writing-mode");
                if (tra != null)
                {
                    var modes = QuoteStyle.TryParse(tra.GetValue());
                    // Only a writing-mode value that parses to QuoteStyle.Verbatim sets
                    // right-to-left; other values leave the default.
                    if (modes.Equals(QuoteStyle.Verbatim))
                    {
                        output.ParagraphFormat.RightToLeft = org.NullableBool.True;
                    }
                }

                var sz = output.ParagraphFormat.DefaultPortionFormat;
                var ratio = op.GetLineHeight();
                // NaN is assigned instead of a number when the resolver has no line height.
                sz.FontHeight = (ratio.HasValue) ? ratio.GetValueOrDefault() : Single.NaN;

                // Existing portions are cleared so the paragraph holds only what PortionBuilder
                // adds from the node's children.
                output.Portions.Clear();

                PortionBuilder.AddChildPortions(this, bot, output);

                continue;
            }

            if (bot is FlowElementBase)
            {
                this.EmitSubcontainer(bot, lvl);
                continue;
            }

            var newCtxt = new ParagraphWriter(this, bot.FirstElementChild(), this.frame);
            newCtxt.WriteParagraphs(0);
        }
    }


    private void EmitSubcontainer(Element3 structure, short lvl)
    {
        // One bullet format is built per flow element and shared by every ColumnSpan child, each
        // written through a builder given this writer's parent context; other child elements are
        // skipped.
        var handler = BulletFormat.Create(this.GetElement() as FlowElementBase, KeywordValue.Auto.FindIn(structure), this.Resolver.Comments);

        foreach (HtmlNode bckElement in structure.ChildElements())
        {
            var elem = bckElement as ColumnSpan;
            if (elem != null)
            {
                new ParagraphBuilder(this.GetParent(), elem, this.frame).AddParagraph(handler, lvl);
            }
        }
    }

    internal sealed partial class BulletFormat
    {
        private BulletKind kind;
        private org.BulletType bulletType;
        private org.NumberedBulletStyle numberedBulletStyle;
        private ItemSearch itemSearch;

        private BulletFormat(BulletKind kind, org.BulletType bulletType, org.NumberedBulletStyle numberedBulletStyle, ItemSearch itemSearch)
        {
            this.SetKind(kind);
            this.SetBulletType(bulletType);
            this.SetNumberedBulletStyle(numberedBulletStyle);
            this.SetItemSearch(itemSearch);
        }
    }
}
