/// <summary>
/// Accepts uai listeners through Add and processes lse arguments through Handle.
/// </summary>
internal interface IEventSink2
{
    void Add(uai listener);
    void Handle(lse args);
}
