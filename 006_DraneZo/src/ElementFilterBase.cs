/// <summary>
/// Abstract receiver of fae&lt;xhh&gt; messages; subclasses supply the Receive behaviour that
/// IReceiver&lt;xhh&gt; requires.
/// </summary>
internal abstract class ElementFilterBase : IReceiver<xhh>
{
    public abstract void Receive(fae<xhh> message);
}
