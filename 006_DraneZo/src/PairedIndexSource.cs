/*
 * Exposes inherited anod and anoe results as IMetricsSource frame and retry counts.
 */
#nullable disable
internal sealed class PairedIndexSource : BlockElement, IMetricsSource
{
  public int GetFrameCount() => this.anod();

  public int GetRetryCount() => this.anoe();
}
