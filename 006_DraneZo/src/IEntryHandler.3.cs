/// <summary>
/// Overloads Handle for five entry types; the static argument type picks which one runs.
/// </summary>
internal interface IEntryHandler
{
    void Handle(xxu entry);

    void Handle(isj entry);

    void Handle(vcy entry);

    void Handle(zdv entry);

    void Handle(rpb entry);
}
