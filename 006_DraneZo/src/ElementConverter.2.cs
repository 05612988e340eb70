/// <summary>
/// Turns each element kind into a matching DTO and passes it to the sink in a single OnEvent call.
/// The compile-time element type picks the overload, and that overload decides which DTO is built.
/// Empty and blank elements carry no data, so their DTOs take no arguments.
/// </summary>
internal sealed class ElementConverter : IHandlerDispatch
{
    void IHandlerDispatch.__n40bd5f30161ef244b01a6797(StyledElement a, IEventSink b)
    {
        b.OnEvent(new TextElementDto(a.csab()));
    }

    void IHandlerDispatch.__n40bd5f30161ef244b01a6797(ViewState a, IEventSink b)
    {
        b.OnEvent(new GraphicDto(a.esyv(), a.esyx(), a.GetTitle(), a.GetLayout(), a.GetVisible(), a.GetEnabled()));
    }

    void IHandlerDispatch.__n40bd5f30161ef244b01a6797(ImageElement a, IEventSink b)
    {
        b.OnEvent(new ImageDto(a.esyv(), a.esyx(), a.dnib(), a.dnid()));
    }

    void IHandlerDispatch.__n40bd5f30161ef244b01a6797(EmptyElement a, IEventSink b)
    {
        b.OnEvent(new EmptyDto());
    }

    void IHandlerDispatch.__n40bd5f30161ef244b01a6797(ShapeElement a, IEventSink b)
    {
        b.OnEvent(new ShapeDto(a.esyv(), a.esyx(), a.eral(), a.eran()));
    }

    void IHandlerDispatch.__n40bd5f30161ef244b01a6797(BlankElement a, IEventSink b)
    {
        b.OnEvent(new BlankDto());
    }
}
