internal sealed class NamedHandler : fxt
{
  /// <summary>
  /// Stores only the name and target. Both overrides below do nothing.
  /// </summary>
  public NamedHandler(string name, lon target)
  {
    this.bssi = name;
    this.bssg = target;
  }

  public override void HandleTarget(lon target)
  {
  }

  public override void Reset()
  {
  }
}
