/// <summary>
/// Declares six Dispatch overloads, each pairing a different input type with an IEventHandler.
/// </summary>
internal interface IEventDispatcher2
{
    void Dispatch(fnb p0, IEventHandler p1);

    void Dispatch(nvl p0, IEventHandler p1);

    void Dispatch(SelectableItem p0, IEventHandler p1);

    void Dispatch(pcf p0, IEventHandler p1);

    void Dispatch(lvv p0, IEventHandler p1);

    void Dispatch(yir p0, IEventHandler p1);
}
