/*
 * Builds a UTF-8 text document made of a header section, a separator line, a declarations buffer,
 * an ordered run of blocks, and a closing string. Blocks are either DebugDumpNode element blocks
 * or DefaultSettingsWriter span blocks. BeginGroup and BeginSpan decide whether to reuse the last
 * block or start a new one. Element geometry waits in the pending buffer until FlushPendingStyle
 * attaches it to the last element block as fill or stroke sections, or opens a group with it. Open
 * groups stay on a stack: each new element block replays them, and each new span block gets one
 * closing line per group, without popping them.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class ScriptWriter {
    /// <summary>
    /// Holds DebugDumpNode and DefaultSettingsWriter instances in output order. Callers index the
    /// last item directly, so most methods expect at least one block to exist.
    /// </summary>
    private IList<LineBuffer> blocks;
    private MetadataSection header;
    private LineBuffer declarations;
    /// <summary>
    /// Geometry lines waiting for pendingOptions to decide how they are attached.
    /// </summary>
    private LineBuffer pending;
    private ReportOptions pendingOptions;
    /// <summary>
    /// Only the first coordinate is written into the header. Later ones mark the last block as
    /// ending with a newline.
    /// </summary>
    private int coordinateCount;
    private ColorStringFormatter colorFormatter;
    private ShapeFormatter shapeFormatter;
    /// <summary>
    /// Buffers of groups that are still open. ReopenGroups replays them into new element blocks,
    /// and CloseGroups counts them when a span starts.
    /// </summary>
    private Stack<LineBuffer> openGroups;

    public ScriptWriter() {
        this.blocks = new List<LineBuffer>();
        this.header = new MetadataSection();
        this.declarations = new DeclarationBuffer();
        this.pending = new LineBuffer();
        this.colorFormatter = new ColorStringFormatter();
        this.shapeFormatter = new ShapeFormatter();
        this.openGroups = new Stack<LineBuffer>();
    }

    /// <summary>
    /// Encodes the current object as a byte array using UTF8 encoding.
    /// </summary>
    /// <returns>A byte array containing the UTF8-encoded representation of the object.</returns>
    public byte[] ToBytes() {
        // Flushing first keeps geometry that is still pending from being left out of the output.
        this.FlushPendingStyle();
        StringBuilder sb = new StringBuilder();
        this.header.WriteTo(sb);
        sb.AppendLine(StringDecoder2.GetString(1580696881));
        this.declarations.WriteTo(sb);
        for (int i = 0; i < this.blocks.Count; i++) {
            // An anchor line comes before the first block and after any block flagged as ending
            // with a newline, unless the block that follows is an element block.
            if (i == 0 || this.blocks[i - 1].GetEndsWithNewline()) {
                if (!(this.blocks[i] is DebugDumpNode)) {
                    this.WriteAnchor(sb);
                }
            }

            this.blocks[i].WriteTo(sb);
        }

        sb.Append(StringDecoder2.GetString(1580697054));
        return Encoding.UTF8.GetBytes(sb.ToString());
    }

    private void WriteAnchor(StringBuilder sb) {
        sb.AppendLine(StringDecoder2.GetString(1580697061) + ResourceKeys.FourthKey + StringDecoder2.GetString(1580696966));
    }

    /// <summary>
    /// Adds the formatted declaration only once, skipping duplicates, and returns color.Format() in
    /// both cases.
    /// </summary>
    public string ResolveId(UnitColor color) {
        string result = this.colorFormatter.Format(color);
        if (this.declarations.Contains(result)) return color.Format();
        this.declarations.AddLine(result, false);
        return color.Format();
    }

    public void AddText(string text) {
        this.BeginSpan();
        this.blocks[this.blocks.Count - 1].AddLine(text, false);
    }

    /// <summary>
    /// Does nothing without pending options. If the last block is not an element block, it returns
    /// without clearing, so the pending geometry waits for a later flush.
    /// </summary>
    internal void FlushPendingStyle() {
        if (pendingOptions == null) {
            return;
        }

        LineBuffer last = this.blocks[this.blocks.Count - 1];
        if (!(last is DebugDumpNode)) {
            return;
        }

        this.pending.AddLine(StringDecoder2.GetString(1580697006), false);

        // The flags are tested independently, so an element marked for both fill and stroke gets
        // two sections built from the same pending buffer. Either section marks the block as
        // collapsed, which BeginSpan checks later.
        if ((pendingOptions.GetLegend() & ElementFlags.Fill) == ElementFlags.Fill) {
            last.AddSection(this.shapeFormatter.BuildLineStyle(pendingOptions, ElementFlags.Fill), pending);
            ((DebugDumpNode)last).SetCollapsed(true);
        }

        if ((pendingOptions.GetLegend() & ElementFlags.Stroke) == ElementFlags.Stroke) {
            last.AddSection(this.shapeFormatter.BuildLineStyle(pendingOptions, ElementFlags.Stroke), pending);
            ((DebugDumpNode)last).SetCollapsed(true);
        }

        if ((pendingOptions.GetLegend() & ElementFlags.Group) == ElementFlags.Group) {
            // The group line goes in front of the geometry, and the same buffer object is kept on
            // the stack so ReopenGroups can replay it into later element blocks.
            pending.InsertLine(0, this.shapeFormatter.BuildLineStyle(pendingOptions, ElementFlags.Group), false);
            last.AppendLines(pending);
            openGroups.Push(pending);
        }

        // A fresh buffer is needed because the old one may now be held by the group stack.
        this.pending = new LineBuffer();
        this.pendingOptions = null;
    }

    /// <summary>
    /// With restart, any earlier pending geometry is flushed and a new buffer is started. Without
    /// it, geometry lines accumulate in the same buffer and only the latest options are kept.
    /// </summary>
    public void BeginElement(ReportOptions options, bool isRelative, bool restart) {
        this.BeginGroup();
        if (this.pending != null & restart) {
            this.FlushPendingStyle();
        }

        if (this.pending == null | restart) {
            this.pending = new LineBuffer();
        }

        this.pending.AddLine(
            shapeFormatter.BuildGeometry(options, isRelative) + (options.GetVisible() ? StringDecoder2.GetString(1580696998) : string.Empty), false);
        this.pendingOptions = options;
    }

    public void AddRawText(string text) {
        this.BeginSpan();
        this.blocks[this.blocks.Count - 1].AddLine(text, false);
    }

    /// <summary>
    /// Formats with ImageTools.Culture so the header text does not depend on the thread's culture
    /// settings.
    /// </summary>
    public void AddCoordinate(float x, float y) {
        if (coordinateCount == 0) {
            header.AddLine(string.Format(StringDecoder2.GetString(1580697014),
                x.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture),
                y.ToString(StringDecoder2.GetString(1580711099), ImageTools.Culture)), false);
        }

        if (coordinateCount > 0) {
            this.blocks[this.blocks.Count - 1].SetEndsWithNewline(true);
        }

        coordinateCount++;
    }

    /// <summary>
    /// Keeps using an element block that is still open. A span block whose IsEnabled is false is
    /// replaced rather than followed, and any new element block then receives the replayed open
    /// groups.
    /// </summary>
    public void BeginGroup() {
        LineBuffer last = this.blocks.Count == 0 ? null : this.blocks[this.blocks.Count - 1];
        if (last is DebugDumpNode && !last.GetEndsWithNewline()) {
            return;
        }

        DefaultSettingsWriter settings = last as DefaultSettingsWriter;
        if (settings == null || settings.IsEnabled()) {
            this.blocks.Add(new DebugDumpNode());
        } else {
            this.blocks[this.blocks.Count - 1] = new DebugDumpNode();
        }

        this.ReopenGroups();
    }

    /// <summary>
    /// An open span is kept. An element block that never got a fill or stroke section is discarded
    /// and the check repeats on the block before it. A collapsed element block stays and receives
    /// closing lines for the open groups.
    /// </summary>
    public void BeginSpan() {
        LineBuffer last = this.blocks.Count == 0 ? null : this.blocks[this.blocks.Count - 1];
        if (last is DefaultSettingsWriter && !last.GetEndsWithNewline()) {
            return;
        }

        DebugDumpNode node = last as DebugDumpNode;
        if (node != null) {
            this.FlushPendingStyle();
        }

        if (node != null && !node.IsCollapsed()) {
            this.blocks.RemoveAt(this.blocks.Count - 1);
            this.BeginSpan();
            return;
        }

        if (node != null) {
            this.CloseGroups();
        }

        this.blocks.Add(new DefaultSettingsWriter());
    }

    public void AddEmptyElement() {
        this.BeginGroup();
        this.FlushPendingStyle();
        this.blocks[this.blocks.Count - 1].AddLine(StringDecoder2.GetString(1580696581), false);
    }

    /// <summary>
    /// Each call must match a group pushed by FlushPendingStyle, because Stack.Pop throws
    /// InvalidOperationException when the stack is empty.
    /// </summary>
    public void EndGroup() {
        this.FlushPendingStyle();
        LineBuffer last = this.blocks.Count == 0 ? null : this.blocks[this.blocks.Count - 1];
        if (last is DebugDumpNode) {
            last.AddLine(StringDecoder2.GetString(1580696593), false);
        }

        this.openGroups.Pop();
    }

    private void ReopenGroups() {
        LineBuffer last = this.blocks.Count == 0 ? null : this.blocks[this.blocks.Count - 1];
        if (!(last is DebugDumpNode)) {
            return;
        }

        // Stack enumerates from the top, so the list is reversed to replay the groups oldest
        // first, each after its own opening line.
        List<LineBuffer> groups = new List<LineBuffer>(this.openGroups);
        groups.Reverse();
        foreach (LineBuffer group in groups) {
            last.AddLine(StringDecoder2.GetString(1580696581), false);
            last.AppendLines(group);
        }
    }

    private void CloseGroups() {
        LineBuffer last = this.blocks.Count == 0 ? null : this.blocks[this.blocks.Count - 1];
        if (!(last is DebugDumpNode)) {
            return;
        }

        // Writes one closing line per open group but leaves the stack unchanged, so the same
        // groups can be reopened in the next element block.
        for (int i = 0; i < this.openGroups.Count; i++) {
            last.AddLine(StringDecoder2.GetString(1580696593), false);
        }
    }

    /// <summary>
    /// Header values end up at the very start of the output that ToBytes writes.
    /// </summary>
    public void AddAttribute(string name, string value) {
        this.header.AddEntry(name, value);
    }

    public void AddAttributes(IList<string> values) {
        this.header.SetValues(values);
    }

    public void AddStyle(string style) {
        this.header.SetTitle(style);
    }
}
