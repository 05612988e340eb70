/*
 * Copies the context series' samples into a dash pattern, turning each zero sample into 1, and
 * installs it on the current handler's graphics state. The sample count is also cast to a
 * DashStyle and applied as both the dash style and the stroke dash style.
 */
using System.Drawing.Drawing2D;

internal sealed class DashPatternApplier : GuardedOperation
{
    protected override void Execute()
    {
        SampleSeries series = GetContext() as SampleSeries;
        float[] pattern = new float[series.GetSamples().Length];
        for (int i = 0; i < series.GetSamples().Length; i++)
        {
            float sample = series.GetSamples()[i];
            if (sample == 0f)
            {
                sample = 1f;
            }

            pattern[i] = sample;
        }

        DashPattern dashPattern = new DashPattern(series.GetSampleCount(), pattern);
        GetCurrentHandler().GetGraphicsState().SetDashPattern(dashPattern);
        DashStyle dashStyle = (DashStyle)series.GetSampleCount();
        GetCurrentHandler().SetDashStyle(dashStyle);
        GetCurrentHandler().SetStrokeDashStyle(dashStyle);
    }
}
