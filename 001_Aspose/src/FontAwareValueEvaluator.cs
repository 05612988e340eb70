/*
 * Supplies the measurement hooks of the base text layout. Sizes are scaled through FontScale,
 * character and string widths come from the given FontMetrics, and rich text runs are measured
 * with an adjusted font size when one is available.
 */
#pragma warning disable 1591

internal sealed class FontAwareValueEvaluator : JustifiedTextLayout
{
    internal FontAwareValueEvaluator(
      bool autoColNames,
      bool[] skipCols,
      float colHeight,
      float fixedHeight,
      WorksheetCellModel strFormat,
      float parWidth,
      double[] relSizes)
      : base(autoColNames, skipCols, colHeight, fixedHeight, strFormat, parWidth, relSizes)
    {
    }

    protected override float Measure(double size, float scale) => FontScale.Scale(size, scale);

    [BoolFlag(true)]
    protected override float Measure(FontMetrics metrics, int code, float size) => metrics.Measure(code, size);

    [BoolFlag(true)]
    protected override float Measure(FontMetrics metrics, string text, float size) => metrics.Measure(text, size);

    protected override float Measure(FontMetrics metrics, RichTextRun run)
    {
        // A result of -1 or less falls back to the base measurement. Any larger value is returned
        // as the width.
        float num = FontSizeAdjuster.AdjustSize(run.Font.Name, run.Font.DoubleSize);
        return (double) num > -1.0 ? num : base.Measure(metrics, run);
    }
}
