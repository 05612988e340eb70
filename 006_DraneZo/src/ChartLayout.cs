/*
 * Keeps two ByteSizeCalculator instances built over the same stream and context, and reads their
 * computed values as the X and Y of a point. Its reported size is twice one calculator's measured
 * size.
 */
using System.Drawing;
using System.IO;

internal sealed partial class ChartLayout : StreamReaderBase
{
  private ByteSizeCalculator _numeratorBuilder;
  private ByteSizeCalculator _denominatorBuilder;

  public override void Flush()
  {
    // Both calculators are created only here, so GetHorizontalAxis, GetVerticalAxis and
    // GetPosition return null or fail until Flush has run.
    this._numeratorBuilder = new ByteSizeCalculator(this.GetStream(), this.GetContext());
    this._denominatorBuilder = new ByteSizeCalculator(this.GetStream(), this.GetContext());
  }

  public override int ReadCount()
  {
    // The result is two calculators' worth of bytes: if one measures 8, this returns 16.
    return ByteSizeCalculator.MeasureSize(this.GetContext()) * 2;
  }

  public static int Measure(RenderSettings3 settings)
  {
    // Measures without a stream, so the size can be computed from the settings alone.
    return new ChartLayout((Stream) null, settings, false).ReadCount();
  }

  public ByteSizeCalculator GetHorizontalAxis() => this._numeratorBuilder;

  public ByteSizeCalculator GetVerticalAxis() => this._denominatorBuilder;

  public PointF GetPosition()
  {
    return new PointF((float) this.GetHorizontalAxis().GetComputedValue(), (float) this.GetVerticalAxis().GetComputedValue());
  }
}
