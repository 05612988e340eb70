/// <summary>
/// Holds one IAccessControl value that SetColorSpace replaces and the getter returns unchanged.
/// </summary>
internal sealed class ColorSpaceHolder : IOwnerProvider
{
  private IAccessControl colorSpace;

  public IAccessControl __ncacd4727435922e938242415() => this.colorSpace;

  public void SetColorSpace(IAccessControl value) => this.colorSpace = value;
}
