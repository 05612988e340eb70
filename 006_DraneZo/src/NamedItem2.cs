/// <summary>
/// Stores a string value and a ReportElement in inherited fields and marks itself active. Both
/// overrides do nothing.
/// </summary>
internal sealed class NamedItem2 : ModelBase
{

  public NamedItem2(string value, ReportElement myRenderer)
  {
    this.eqwd = value;
    this.target = myRenderer;
    this.isActive = true;
  }

  public override void __nf63639a1497252807e5ada94(ReportElement nchVal)
  {
  }

  public override void __nb8defe3c7382b964bf469f5e()
  {
  }
}
