/*
 * Holds a font's encoding mode, which defaults to WinAnsiEncoding, and a handler, and exposes both
 * as child entries; there are no tables.
 */
using System.Collections.Generic;

internal sealed partial class BoundsRect3 : IBlockProvider {
    private OptionFlag handler;
    private EncodingMode mode = EncodingMode.WinAnsiEncoding;
    internal EncodingMode GetMode() {
        return mode;
    }
    internal void SetMode(EncodingMode mode) {
        this.mode = mode;
    }
    internal OptionFlag GetHandler() {
        return handler;
    }
    internal void SetHandler(OptionFlag handler) {
        this.handler = handler;
    }
    public QualifiedName2[] GetTables() {
        return new QualifiedName2[0];
    }
    /// <summary>
    /// Always returns two entries in a fixed order: first the mode converted by
    /// ValueConverter6.feen, then the handler cast to IBlockProvider.
    /// </summary>
    public ChildNode[] GetGlyphs() {
        List<ChildNode> list = new List<ChildNode>();
        list.Add(new ChildNode(StringTable5.Lookup(-844726545), ValueConverter6.feen(mode)));
        list.Add(new ChildNode(StringTable5.Lookup(-844726531), (IBlockProvider)handler));
        return list.ToArray();
    }
}
