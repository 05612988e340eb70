/*
 * Writes one Aspose.Slides paragraph into a text frame for a ColumnSpan element, then works
 * through its children. The constructor builds a Resolver from stylesheet blocks and inline
 * declarations. AddParagraph reads paragraph formatting from that resolver and sets the bullet for
 * the given depth. Each child then becomes either portions of the new paragraph or, for flow
 * elements, further paragraphs written one level deeper into the same frame.
 */
using System;
using Aspose.Slides;

/// <summary>
/// Builds slide paragraphs for a text frame.
/// </summary>
internal sealed class ParagraphBuilder : ShapeBase2
{
    /// <summary>
    /// Defines the textFrame.
    /// </summary>
    private readonly ITextFrame textFrame;

    /// <summary>
    /// Initializes a new instance of the <see cref="ParagraphBuilder" /> class.
    /// </summary>
    /// <param name="parent">The parent<see cref="ShapeBase2"/> </param>
    /// <param name="node">The renderingNode<see cref="NodeWrapper"/> </param>
    /// <param name="textFrame">The textFrame</param>
    public ParagraphBuilder(ShapeBase2 parent, NodeWrapper node, ITextFrame textFrame)
        : base(parent, node)
    {
        this.textFrame = textFrame;
        // The resolver is built once here, so AddParagraph reads the style attributes gathered at
        // construction time.
        Resolver = CreateResolver((ShapeBase2)this);
    }

    /// <summary>
    /// Gets the element of this builder as a <see cref="ColumnSpan" />.
    /// </summary>
    /// <returns>The element<see cref="ColumnSpan" />, or <c>null</c>.</returns>
    private ColumnSpan GetColumnSpan()
    {
        // The as-cast yields null when the element is not a ColumnSpan.
        return GetElement() as ColumnSpan;
    }

    /// <summary>
    /// Collects the style declarations that apply to the given shape.
    /// </summary>
    /// <param name="shape">The shape<see cref="ShapeBase2"/>.</param>
    /// <returns>The properties<see cref="Resolver"/>.</returns>
    private static Resolver CreateResolver(ShapeBase2 shape)
    {
        Resolver resolver = new Resolver();

        // With no shape there is nothing to match, so an empty resolver is returned.
        if (shape.GetShape() == null)
        {
            return resolver;
        }

        StyleBlock block;
        CssStylesheet stylesheet = shape.GetStylesheet();

        // Declaration sets are added in a fixed order: first the block for a resolved id selector
        // when the resolver flag is set, then one block per class name, then the inline
        // declarations read from the shape's attributes.
        if (resolver.GetFlag())
        {
            var selector = new IdSelector(StringResolver.GetString(-1069179709));
            block = stylesheet[selector.ToString(), false];
            if (block != null)
            {
                resolver.AddItem(block.GetContents());
            }
        }

        // A null name list skips the class lookups entirely, and a class name with no matching
        // block is skipped.
        if (shape.GetShape().GetAttributes().GetClassList().GetNames() != null)
        {
            foreach (string className in shape.GetShape().GetAttributes().GetClassList().GetNames())
            {
                IdSelector classSelector = new IdSelector(className);
                block = stylesheet[classSelector.ToString(), false];
                if (block != null)
                {
                    resolver.AddItem(block.GetContents());
                }
            }
        }

        {
            DeclarationBlock declarations = (DeclarationBlock)shape.GetShape().GetAttributes().GetNamedValue(StringResolver.GetString(-1069087677));
            if (declarations != null)
            {
                resolver.AddItem(declarations.Declarations());
            }

            return resolver;
        }
    }

    /// <summary>
    /// Export list paragraph
    /// </summary>
    /// <param name="bullet">The MainList<see cref="ParagraphWriter.BulletFormat"/> </param>
    /// <param name="depth">The Depth<see cref="short"/> </param>
    public void AddParagraph(ParagraphWriter.BulletFormat bullet, short depth)
    {
        ColumnSpan span = this.GetColumnSpan();
        IParagraph paragraph = new Paragraph();
        // The paragraph joins the frame before its children are visited, so paragraphs written by
        // nested ParagraphWriter calls come after it in the frame.
        textFrame.Paragraphs.Add(paragraph);
        StyleAttributeReader reader = Resolver.Attributes;

        paragraph.ParagraphFormat.Alignment = reader.GetTextAlignment();
        paragraph.ParagraphFormat.Indent = reader.GetLineIndent();
        paragraph.ParagraphFormat.MarginLeft = reader.GetSpacingBefore();
        paragraph.ParagraphFormat.MarginRight = reader.GetSpacingAfter();
        paragraph.ParagraphFormat.SpaceBefore = reader.GetMarginLeft();
        paragraph.ParagraphFormat.SpaceAfter = reader.GetMarginRight();
        paragraph.ParagraphFormat.SpaceWithin = reader.GetTextIndent();

        INamedValue direction = span.GetAttributes().GetNamedValue(StringResolver.GetString(-1069074058));
        if (direction != null)
        {
            QuoteStyle? style = QuoteStyle.TryParse(direction.GetValueText());
            // Right-to-left is set only when the attribute value parses to QuoteStyle.Verbatim;
            // any other or unparsable value leaves the direction unchanged.
            if (style.Equals(QuoteStyle.Verbatim))
            {
                paragraph.ParagraphFormat.RightToLeft = NullableBool.True;
            }
        }

        // A missing line height is written as NaN.
        paragraph.ParagraphFormat.DefaultPortionFormat.FontHeight = reader.GetLineHeight() ?? float.NaN;
        paragraph.ParagraphFormat.Depth = depth;
        // Number bullets also get a numbering style and font, and Char bullets get a character and
        // font; other kinds only have their type set.
        paragraph.ParagraphFormat.Bullet.Type = bullet.GetBulletType();

        if (bullet.GetKind().Equals(ParagraphWriter.BulletKind.Number))
        {
            paragraph.ParagraphFormat.Bullet.NumberedBulletStyle = bullet.GetNumberedBulletStyle();
            paragraph.ParagraphFormat.Bullet.Font = new FontData(bullet.GetSymbol().GetFontName());
        }

        if (bullet.GetKind().Equals(ParagraphWriter.BulletKind.Char))
        {
            paragraph.ParagraphFormat.Bullet.Char = bullet.GetSymbol().GetChar();
            paragraph.ParagraphFormat.Bullet.Font = new FontData(bullet.GetSymbol().GetFontName());
        }

        // Portions are cleared so the paragraph holds only what the children below render into it.
        paragraph.Portions.Clear();

        NodeWrapper child = span.FirstElementChild();
        while (child != null)
        {
            // Flow elements write their own paragraphs at depth + 1, with this builder's parent as
            // owner; any other child is rendered as a portion of this paragraph.
            if (child is FlowElementBase)
            {
                ParagraphWriter writer = new ParagraphWriter(this.GetParent(), child, textFrame);
                writer.WriteParagraphs((short)(depth + 1));
            }
            else
            {
                new PortionBuilder(this, child, paragraph).Render();
            }

            // The walk ends when the tree link has no next sibling.
            child = child.TreeLink.GetNextSibling() != null ? child.TreeLink.GetNextSibling().GetValue() : null;
        }
    }
}
