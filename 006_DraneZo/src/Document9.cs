/*
 * Holds twenty-one values, each with a get and set pair, and exposes them through IBlockProvider.
 * The five ImageBuffer fields start as new ImageBuffer(0u) and every other field at its default.
 * GetTables turns label, hint and the GetLabel results of the ten ImageBuffer and OptionSet3
 * fields into QualifiedName2 entries. GetGlyphs wraps the nine remaining fields, as stored, in
 * ChildNode entries.
 */
using System.Collections.Generic;

internal sealed class Document9 : IBlockProvider
{
    /// <summary>
    /// These reference fields stay null until their setters run, and GetGlyphs hands whatever is
    /// stored, null included, to ChildNode.
    /// </summary>
    private Layout layout;

    private Frame3 frame;

    private Anchor2 anchor;

    private string label;

    private string hint;

    private KeyPairInfo pivot;

    private Icon icon;

    private Overlay overlay;

    private TargetedNode cursor;

    private ProviderBinding scroll;

    private Gradient gradient;

    /// <summary>
    /// width through scale have no initializer, yet GetTables calls GetLabel on each of them, so
    /// all five should be set before GetTables runs.
    /// </summary>
    private OptionSet3 width;

    private OptionSet3 height;

    private OptionSet3 depth;

    private OptionSet3 rotation;

    private OptionSet3 scale;

    /// <summary>
    /// Each ImageBuffer field gets its own instance per Document9, so GetTables can call GetLabel
    /// on them even when no setter was used.
    /// </summary>
    private ImageBuffer padding = new ImageBuffer(0u);

    private ImageBuffer margin = new ImageBuffer(0u);

    private ImageBuffer offset = new ImageBuffer(0u);

    private ImageBuffer spacing = new ImageBuffer(0u);

    private ImageBuffer tint = new ImageBuffer(0u);

    public Document9()
    {
    }

    /// <summary>
    /// The accessors below only read or assign their field, with no validation; GetTables and
    /// GetGlyphs read the fields at call time, so any set made before either call shows in its
    /// result.
    /// </summary>
    internal ImageBuffer GetPadding() { return padding; }

    internal void SetPadding(ImageBuffer value) { padding = value; }

    internal ImageBuffer GetMargin() { return margin; }

    internal void SetMargin(ImageBuffer value) { margin = value; }

    internal ImageBuffer GetOffset() { return offset; }

    internal void SetOffset(ImageBuffer value) { offset = value; }

    internal ImageBuffer GetSpacing() { return spacing; }

    internal void SetSpacing(ImageBuffer value) { spacing = value; }

    internal Layout GetLayout() { return layout; }

    internal void SetLayout(Layout value) { layout = value; }

    internal KeyPairInfo GetPivot() { return pivot; }

    internal void SetPivot(KeyPairInfo value) { pivot = value; }

    internal Frame3 GetFrame() { return frame; }

    internal void SetFrame(Frame3 value) { frame = value; }

    internal Anchor2 GetAnchor() { return anchor; }

    internal void SetAnchor(Anchor2 value) { anchor = value; }

    internal string GetLabel() { return label; }

    internal void SetLabel(string value) { label = value; }

    internal string GetHint() { return hint; }

    internal void SetHint(string value) { hint = value; }

    internal Icon GetIcon() { return icon; }

    internal void SetIcon(Icon value) { icon = value; }

    internal Overlay GetOverlay() { return overlay; }

    internal void SetOverlay(Overlay value) { overlay = value; }

    internal TargetedNode GetCursor() { return cursor; }

    internal void SetCursor(TargetedNode value) { cursor = value; }

    internal ProviderBinding GetScroll() { return scroll; }

    internal void SetScroll(ProviderBinding value) { scroll = value; }

    internal Gradient GetGradient() { return gradient; }

    internal void SetGradient(Gradient value) { gradient = value; }

    internal OptionSet3 GetWidth() { return width; }

    internal void SetWidth(OptionSet3 value) { width = value; }

    internal ImageBuffer GetTint() { return tint; }

    internal void SetTint(ImageBuffer value) { tint = value; }

    internal OptionSet3 GetHeight() { return height; }

    internal void SetHeight(OptionSet3 value) { height = value; }

    internal OptionSet3 GetDepth() { return depth; }

    internal void SetDepth(OptionSet3 value) { depth = value; }

    internal OptionSet3 GetRotation() { return rotation; }

    internal void SetRotation(OptionSet3 value) { rotation = value; }

    internal OptionSet3 GetScale() { return scale; }

    internal void SetScale(OptionSet3 value) { scale = value; }

    /// <summary>
    /// Builds a new array on each call, in fixed order: label, hint, padding, margin, offset,
    /// spacing, width, tint, height, depth, rotation, scale, twelve entries in all.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        List<QualifiedName2> tables = new List<QualifiedName2>();
        // label and hint go in as raw strings, null included, and share the same first and last
        // lookup strings.
        tables.Add(new QualifiedName2(StringTable5.Lookup(-845108942), StringTable5.Lookup(-845108793), label, StringTable5.Lookup(-845108792)));
        tables.Add(new QualifiedName2(StringTable5.Lookup(-845108942), StringTable5.Lookup(-845108834), hint, StringTable5.Lookup(-845108792)));
        // The ten value entries take string.Empty as first argument and share one last lookup
        // string, differing only in their second string and GetLabel result.
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108831), padding.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108616), margin.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108724), offset.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108720), spacing.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108700), width.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108684), tint.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108529), height.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-844727346), depth.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108513), rotation.GetLabel(), StringTable5.Lookup(-845108811)));
        tables.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-845108500), scale.GetLabel(), StringTable5.Lookup(-845108811)));
        return tables.ToArray();
    }

    /// <summary>
    /// Fills a fixed nine-slot array, so index 0 is always layout and index 8 always gradient;
    /// every slot is assigned, though the wrapped field may be null.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        ChildNode[] glyphs = new ChildNode[9];
        // Slots 0 to 7 share one first and one last lookup string; slot 0 reuses the second lookup
        // string that GetTables pairs with width.
        glyphs[0] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-845108700), layout, StringTable5.Lookup(-845108811));
        glyphs[1] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-845108608), frame, StringTable5.Lookup(-845108811));
        glyphs[2] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-845108592), anchor, StringTable5.Lookup(-845108811));
        glyphs[3] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-844729875), pivot, StringTable5.Lookup(-845108811));
        glyphs[4] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-845108576), icon, StringTable5.Lookup(-845108811));
        glyphs[5] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-845108547), overlay, StringTable5.Lookup(-845108811));
        glyphs[6] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-844714525), cursor, StringTable5.Lookup(-845108811));
        glyphs[7] = new ChildNode(StringTable5.Lookup(-845108487), StringTable5.Lookup(-845108402), scroll, StringTable5.Lookup(-845108811));
        // gradient alone uses a different first and last lookup string from the other eight slots.
        glyphs[8] = new ChildNode(StringTable5.Lookup(-844883722), StringTable5.Lookup(-845108378), gradient, StringTable5.Lookup(-845107458));
        return glyphs;
    }
}
