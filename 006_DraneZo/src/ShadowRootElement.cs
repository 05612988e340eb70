/*
 * Script-visible document fragment that records a shadow root's mode and host element; both are
 * set once by the constructor and exposed read-only as "mode" and "host".
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("ShadowRoot")]
[Scope(ElementKind.Fragment)]
internal class ShadowRootElement : DocumentFragmentNode
{
    private ShadowRootMode mode;
    private Element6 host;

    /// <summary>
    /// Only code in the same assembly or a derived class can construct it.
    /// </summary>
    protected internal ShadowRootElement(DomDocument document, ShadowRootMode mode, Element6 host) : base(document)
    {
        Mode = mode;
        Host = host;
    }

    [Tag("mode")]
    public ShadowRootMode Mode
    {
        get
        {
            return mode;
        }
        private set
        {
            mode = value;
        }
    }

    [Tag("host")]
    public Element6 Host
    {
        get
        {
            return host;
        }
        private set
        {
            host = value;
        }
    }
}
