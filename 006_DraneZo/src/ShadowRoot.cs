/*
 * A script-visible DOM ShadowRoot fragment that records its mode and host element at construction.
 * Both are read-only to callers, because their setters are private and only the constructor calls
 * them.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("ShadowRoot")]
[Priority(PriorityLevel.High)]
internal class ShadowRoot : DocumentFragmentBase
{
  private ShadowMode mode;
  private Element6 host;

  protected internal ShadowRoot(DocumentContext context, ShadowMode mode, Element6 host)
    : base(context)
  {
    this.Mode = mode;
    this.Host = host;
  }

  [DomName("mode")]
  public ShadowMode Mode
  {
    get => this.mode;
    private set => this.mode = value;
  }

  [DomName("host")]
  public Element6 Host
  {
    get => this.host;
    private set => this.host = value;
  }
}
