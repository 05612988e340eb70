/// <summary>
/// Carries public position, options and size fields; Refresh passes itself to cqmx, SetTarget
/// stores the args in cqmt, and Detach does nothing.
/// </summary>
internal sealed class KeywordToken10 : ActionBase3
{
  public float X;
  
  public float Y;
  
  public float Z;
  
  public LayoutOptions2 Options;
  
  public int Width;
  
  public int Height;
  
  public override string GetTypeLabel()
  {
    return StringTable5.Lookup(-844705360);
  }
  
  public override void Refresh()
  {
    cqmx(this);
  }
  
  public override void SetTarget(ChangeArgs args)
  {
    cqmt = args;
  }
  
  public override void Detach(ChangeArgs args)
  {
  }
}
