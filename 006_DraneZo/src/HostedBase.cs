/*
 * Base class that stores one IPathSegments host through plain get and set methods.
 */
#nullable disable
internal abstract class HostedBase
{
  private IPathSegments host;

  public IPathSegments GetHost() => this.host;

  public void SetHost(IPathSegments value) => this.host = value;
}
