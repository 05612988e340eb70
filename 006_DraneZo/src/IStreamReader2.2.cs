/*
 * Gives border, padding and an ivs source, and tries to measure text metrics, returning them
 * through an out parameter.
 */
#pragma warning disable
internal interface IStreamReader2
{
    IBorderInfo GetBorder();
    ivs GetSource();
    IPaddingInfo GetPadding();
    bool TryMeasure(ICompressionFactory compressionFactory, ITextLayoutFactory layoutFactory, int color, ablv lineType, out ITextMetrics metrics);
}
