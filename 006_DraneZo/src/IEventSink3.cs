/// <summary>
/// Overloads Handle for three item types, so the compiler picks the overload from each argument's
/// static type.
/// </summary>
internal interface IEventSink3
{
    void Handle(eev item);

    void Handle(bpf item);

    void Handle(ctq.ctr item);
}
