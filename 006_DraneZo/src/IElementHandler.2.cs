/// <summary>
/// Callback that receives one HandledElement per call and returns nothing.
/// </summary>
internal interface IElementHandler
{
    void Accept(HandledElement element);
}
