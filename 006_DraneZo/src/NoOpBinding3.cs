/*
 * Model binding that records its key and target and marks itself active, while both overridden
 * operations do nothing.
 */
#nullable disable

internal sealed class NoOpBinding3 : ModelBase
{
  public NoOpBinding3(string key, ReportElement element)
  {
    this.key = key;
    this.target = element;
    this.isActive = true;
  }

  public override void __nf63639a1497252807e5ada94(ReportElement element)
  {
  }

  public override void Reset()
  {
  }
}
