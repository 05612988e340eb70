/// <summary>
/// Returns an IPainter, either on its own or derived from a given painter.
/// </summary>
internal interface IGenericProvider
{
    IPainter GetValue();
    IPainter GetValueFor(IPainter painter);
}
