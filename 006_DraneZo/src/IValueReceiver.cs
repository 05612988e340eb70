/// <summary>
/// Takes an IProcessor through a single Accept call.
/// </summary>
internal interface IValueReceiver
{
    void Accept(IProcessor f_ElementPaintedEvent);
}
