/// <summary>
/// Abstract processor that creates an async renderer for an HTML element.
/// </summary>
internal abstract class ProcessorBase2
{
    internal abstract IAsyncRenderer CreateRenderer(HtmlElement element);
}
