/*
 * Walks a property-set tree, decodes the text of style-settings nodes into code points with cached
 * per-font metrics, and groups consecutive code points sharing metrics into runs. Visit drives the
 * walk: at a style or range node it runs Collect, closes the open run, then BuildSegments.
 * BuildSegments turns each run into layout nodes and shapes, writing them back to their owning
 * settings as tab stops and a flattened title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TextRunBuilder {
    /// <summary>
    /// Keyed by font key and code point, so each pair is resolved once per builder; a null result
    /// is cached too.
    /// </summary>
    private readonly Dictionary<Tuple<OperatorBase2, int>, ITextMetrics> metricsCache = new Dictionary<Tuple<OperatorBase2, int>, ITextMetrics>();
    
    private PendingOperandList pending;

    /// <summary>
    /// Kept across Collect and Visit calls, so run boundaries compare against the last code point
    /// collected anywhere.
    /// </summary>
    private ITextMetrics lastMetrics;

    private List<PendingOperandList> pendingLists;
    public TextRunBuilder() {
    }
    public TextRunBuilder(IPropertySet root) {
        Visit(root);
    }

    private void BuildSegments() {
        IStyleSettings owner = null;
        var factory = new ShapeFactory2();
        var segments = new List<TextSegment8>();
        foreach (PendingOperandList list in pendingLists) {
            if (list.GetOperators().Count == 0) continue;
            List<ILayoutNode> nodes;
            // Without a first value, nodes carry only the code point and its run position, with
            // zero glyph values. Otherwise each code point is looked up in its font encoding, and
            // the first value measures the whole run.
            if (list.GetFirstValue() == null) {
                nodes = list.GetOperators().Select<Tuple<int, ITextMetrics, IPropertySet>, ILayoutNode>((entry, index) => new LayoutNode8(entry.Item1, null, index, 0, 0)).ToList();
            } else {
                int nextIndex = 0;
                var measured = list.GetOperators().Select<Tuple<int, ITextMetrics, IPropertySet>, ILayoutNode>(entry => {
                    int code = entry.Item1;
                    ITextMetrics metrics = entry.Item2;
                    IDimensions2 dimensions = metrics.GetFontFamily().GetEncoding().Lookup(code);
                    return new LayoutNode8(code, metrics, nextIndex++, dimensions.GetGlyphId(), dimensions.GetGlyphId());
                }).Where(node => node != null).ToList();
                nodes = list.GetFirstValue().MeasureAll(measured);
            }
            foreach (ILayoutNode node in nodes) {
                // The node's level indexes back into the run's entries to find the settings that
                // supplied it.
                IStyleSettings settings = (IStyleSettings)list.GetOperators()[node.GetLevel()].Item3;
                var width = node.GetWidth();
                var height = node.GetHeight();
                var offset = node.GetOffset();
                var length = node.GetLength();
                var style = node.GetStyle();
                var children = node.GetChildren() != null
                    ? node.GetChildren().Select(child => factory.CreateShape(child)).ToList()
                    : null;
                List<TextSegment8> childSegments = children;
                TextSegment8 segment = factory.CreateShape(width, height, offset, length, style, childSegments, node.GetOrder());
                // When the owner changes, the segments gathered so far are written to the previous
                // owner. Example: nodes from A, A, B give A two segments before B starts. Owner
                // and segments carry over between runs.
                if (!ReferenceEquals(settings, owner) && owner != null) { owner.SetTabStops(segments); owner.SetTitle(TreeTextExtensions.FlattenToString(segments)); segments = new List<TextSegment8>(); }
                segments.Add(segment);
                owner = settings;
            }
        }
        if (owner != null) { owner.SetTabStops(segments); owner.SetTitle(TreeTextExtensions.FlattenToString(segments)); }
    }

    public void Visit(IPropertySet node) {
        if (node is IStyleSettings) {
            // A style node keeps runs from earlier visits, so BuildSegments reprocesses them; a
            // range node starts a fresh list.
            pendingLists ??= new List<PendingOperandList>();
            Collect(node);
            if (pending != null) {
                pendingLists.Add(pending);
                pending = null;
            }
            BuildSegments();
        }
        else if (node is IRangeSettings) {
            pendingLists = new List<PendingOperandList>();
            Collect(node);
            if (pending != null) {
                pendingLists.Add(pending);
                pending = null;
            }
            BuildSegments();
        }
        else if (node.Extent() != null && node.Extent().Count > 0) {
            foreach (IPropertySet child in node.Extent()) {
                Visit(child);
            }
        }
    }

    private void Collect(IPropertySet node) {
        IStyleSettings settings = null;
        if (node is IStyleSettings match) {
            settings = match;
        }
        if (settings != null) {
            int code;
            // Reads the flattened tab stops when present, else the title, so text written back by
            // BuildSegments is what a later collect sees.
            char[] chars = ((settings.GetTabStops() == null)
                    ? settings.GetTitle()
                    : TreeTextExtensions.FlattenToString(settings.GetTabStops())).ToCharArray();
            int pairStart = -1;
            for (int i = 0; i < chars.Length; i++) {
                char ch = chars[i];
                code = 0;
                // Chars in the range 0xD800-0xDFFF are paired or replaced. A high surrogate
                // followed by a low one gives one code point: 0xD83D, 0xDE00 gives 0x1F600. A
                // trailing or unpaired high surrogate, or a lone low one, gives U+FFFD.
                if (ch >= 55296 && ch < 57344) {
                    if (char.IsHighSurrogate(ch)) {
                        if (i == chars.Length - 1) {
                            code = 65533;
                        }
                        else {
                            pairStart = i;
                            char high = ch;
                            char low = chars[i + 1];
                            if (char.IsLowSurrogate(low)) {
                                code = char.ConvertToUtf32(high, low);
                            }
                            else {
                                code = 65533;
                                pairStart = -1;
                            }
                        }
                    }
                    else {
                        // Skips the low half of a pair already combined.
                        if (pairStart >= 0) {
                            pairStart = -1;
                            continue;
                        }
                        code = 65533;
                    }
                }
                else {
                    code = ch;
                }
                Tuple<OperatorBase2, int> key = Tuple.Create(settings.Style().GetFontKey(), code);
                if (!metricsCache.TryGetValue(key, out ITextMetrics metrics)) {
                    // Tests the raw char, not the combined code point; for a matching char, null
                    // metrics are cached and stored.
                    if (!ResourceTables.Offsets.Contains(ch)) {
                        metrics = settings.Style().GetMetrics(code);
                    }
                    metricsCache.Add(key, metrics);
                }
                var entry = new Tuple<int, ITextMetrics, IPropertySet>(code, metrics, settings);
                pending ??= new PendingOperandList();
                pendingLists ??= new List<PendingOperandList>();
                // A change of metrics closes the current run, so each run holds consecutive code
                // points sharing one metrics object.
                if (metrics != lastMetrics && pending.GetOperators().Count != 0) {
                    pendingLists.Add(pending);
                    pending = new PendingOperandList();
                }
                pending.AddOperator(entry);
                lastMetrics = metrics;
            }
        }
        if (node.Extent() != null && node.Extent().Count > 0) {
            foreach (IPropertySet child in node.Extent()) {
                Collect(child);
            }
        }
    }

    /// <summary>
    /// Resolves the glyph id through the font encoding, then returns the measured width with the
    /// metrics and the glyph id.
    /// </summary>
    internal static Tuple<float, ITextMetrics, int> MeasureGlyph(int code, ITextMetrics metrics) {
        var glyphId = metrics.GetFontFamily().GetEncoding().Lookup(code).GetGlyphId();
        return Tuple.Create((float)metrics.MeasureRange(glyphId, code), metrics, glyphId);
    }
}
