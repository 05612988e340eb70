/*
 * Splits the text of annotation-style nodes into runs of characters that share one text layout,
 * shapes each run, and writes the resulting layout items back onto the style nodes they came from.
 * VisitElement walks the node tree. At an annotation-style or dimension-provider node it calls
 * CollectRuns to gather characters from that subtree, then BuildLayout to shape them. Nodes of
 * neither kind are only descended into. The run list, the open run and the last layout are fields
 * shared across these calls. Layouts are cached per typeface source and character for the
 * builder's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TextRunBuilder
{
    private GlyphRun3 currentRun;
    private ITextLayout currentLayout;
    private List<GlyphRun3> runs;
    private readonly Dictionary<Tuple<TypefaceSource, char>, ITextLayout> layoutCache = new Dictionary<Tuple<TypefaceSource, char>, ITextLayout>();

    public TextRunBuilder()
    {
    }

    public TextRunBuilder(IDocumentNode5 node)
    {
        VisitElement(node);
    }

    private void BuildLayout()
    {
        // currentStyle and items carry across runs, so characters of one style split over several
        // runs still end up in one item list.
        IAnnotationStyle currentStyle = null;
        LayoutBuilder builder = new LayoutBuilder();
        List<LayoutItem> items = new List<LayoutItem>();
        foreach (GlyphRun3 run in this.runs)
        {
            if (run.GetEntries().Count != 0)
            {
                List<IHierarchyNode> nodes;
                // Without a layout the glyphs are built with no layout and glyph id 0, and are
                // used as they are, without shaping.
                if (run.GetLayout() == null)
                {
                    nodes = run.GetEntries()
                        .Select((entry, index) => (IHierarchyNode)new GlyphInfo(entry.Item1, null, index, 0, 0))
                        .ToList();
                }
                else
                {
                    List<IHierarchyNode> glyphs = run.GetEntries()
                        .Select((entry, index) =>
                        {
                            // Each character's glyph id comes from the character map of its own
                            // layout's font and fills both glyph id arguments before the run's
                            // layout shapes the list.
                            int glyphId = entry.Item2.GetFont().GetCharMap().Lookup(entry.Item1).GetGlyphId();
                            return (IHierarchyNode)new GlyphInfo(entry.Item1, entry.Item2, index, glyphId, glyphId);
                        })
                        .ToList();
                    nodes = run.GetLayout().ShapeGlyphs(glyphs);
                }
                foreach (IHierarchyNode node in nodes)
                {
                    // A shaped node points back to its source character by index, and that entry's
                    // Item3 is the style node that owns the character.
                    IAnnotationStyle style = (IAnnotationStyle)run.GetEntries()[node.GetSourceIndex()].Item3;
                    float position = node.GetPosition();
                    float scale = node.GetScale();
                    int level = node.GetLevel();
                    int index = node.GetIndex();
                    ITextLayout nodeStyle = node.GetStyle();
                    List<LayoutItem> children;
                    if (node.GetChildren() != null)
                    {
                        children = node.GetChildren().Select(child => builder.Build(child)).ToList();
                    }
                    else
                    {
                        children = null;
                    }
                    LayoutItem item = builder.Build(position, scale, level, index, nodeStyle, children, node.GetHeight());
                    // A style change flushes collected items to the previous style. With style A
                    // over "ab" and B over "c", A receives the items for a and b when c arrives,
                    // and B gets its item in the final flush below.
                    if (style != currentStyle && currentStyle != null)
                    {
                        currentStyle.SetItems(items);
                        currentStyle.SetText(StringUtil.Concat(items));
                        items = new List<LayoutItem>();
                    }
                    items.Add(item);
                    currentStyle = style;
                }
            }
        }
        if (currentStyle != null)
        {
            currentStyle.SetItems(items);
            currentStyle.SetText(StringUtil.Concat(items));
        }
    }

    public void VisitElement(IDocumentNode5 node)
    {
        if (node is IAnnotationStyle)
        {
            if (this.runs == null)
            {
                this.runs = new List<GlyphRun3>();
            }
            CollectRuns(node);
            if (this.currentRun != null)
            {
                this.runs.Add(this.currentRun);
                this.currentRun = null;
            }
            BuildLayout();
            return;
        }
        // Unlike the branch above, this one discards any runs already held before collecting.
        if (node is IDimensionProvider)
        {
            this.runs = new List<GlyphRun3>();
            CollectRuns(node);
            if (this.currentRun != null)
            {
                this.runs.Add(this.currentRun);
                this.currentRun = null;
            }
            BuildLayout();
            return;
        }
        if (node.GetAlignment() != null && node.GetAlignment().Count > 0)
        {
            foreach (IDocumentNode5 child in node.GetAlignment())
                VisitElement(child);
        }
    }

    private void CollectRuns(IDocumentNode5 node)
    {
        IAnnotationStyle style = node as IAnnotationStyle;
        if (style != null)
        {
            // Existing items take precedence over plain text as the source of characters, so a
            // style shaped earlier is read back from its concatenated items.
            string text = style.GetItems() == null ? style.GetText() : StringUtil.Concat(style.GetItems());
            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                Tuple<TypefaceSource, char> key = Tuple.Create(style.GetPadding().GetSource(), character);
                ITextLayout layout;
                if (!this.layoutCache.TryGetValue(key, out layout))
                {
                    // Characters in ExcludedCodePoints get no layout. Null is still cached, so the
                    // check runs once per typeface and character.
                    if (!ExcludedCodePoints.Values.Contains((int)character))
                    {
                        layout = style.GetPadding().CreateLayout(character);
                    }
                    this.layoutCache.Add(key, layout);
                }

                Tuple<char, ITextLayout, IDocumentNode5> entry = new Tuple<char, ITextLayout, IDocumentNode5>(character, layout, (IDocumentNode5)style);
                if (this.currentRun == null)
                {
                    this.currentRun = new GlyphRun3();
                }
                if (this.runs == null)
                {
                    this.runs = new List<GlyphRun3>();
                }
                // A new run starts whenever the layout differs from the previous character's. For
                // example, ordinary text followed by an excluded character gives two runs, one
                // with a layout and one with null.
                if (layout != this.currentLayout && this.currentRun.GetEntries().Count != 0)
                {
                    this.runs.Add(this.currentRun);
                    this.currentRun = new GlyphRun3();
                }

                this.currentRun.AddEntry(entry);
                this.currentLayout = layout;
            }
        }
        // Children are collected after the node's own text, so runs follow depth-first document
        // order.
        if (node.GetAlignment() != null && node.GetAlignment().Count > 0)
        {
            foreach (IDocumentNode5 child in node.GetAlignment())
                CollectRuns(child);
        }
    }

    /// <summary>
    /// Returns the glyph's advance from the layout, the layout itself, and the glyph id found
    /// through the font's character map.
    /// </summary>
    internal static Tuple<float, ITextLayout, int> MeasureGlyph(int code, ITextLayout layout)
    {
        int glyphId = layout.GetFont().GetCharMap().Lookup(code).GetGlyphId();
        return Tuple.Create<float, ITextLayout, int>(layout.GetGlyphAdvance(glyphId, code), layout, glyphId);
    }
}
