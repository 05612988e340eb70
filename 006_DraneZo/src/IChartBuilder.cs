/// <summary>
/// Chart assembly contract exposing the root, title, legend and axis nodes. It also has setters for
/// ranges, per-series values and glyphs, and shared labels, plus adding a series with a decoder.
/// </summary>
internal interface IChartBuilder
{
    ttt GetRoot();
    IAttributeMap4 GetTitleNode();
    IAttributeMap4 GetLegendNode();
    IAttributeMap4 GetAxisNode();
    void SetRange(ttt item, mgg range);
    void AddSeries(IItemList series, IImageDecoder decoder);
    void SetValues(IItemList series, double[] values);
    void SetLabels(string[] labels);
    void SetGlyphs(IItemList series, IGlyphData[] glyphs);
}
