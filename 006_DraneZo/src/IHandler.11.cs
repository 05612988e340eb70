/// <summary>
/// Handler that acts on an IHtmlWriter passed to it.
/// </summary>
internal interface IHandler
{
    void Handle(IHtmlWriter writer);
}
