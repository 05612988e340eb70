/// <summary>
/// Declares one Handle call that takes an ekq value.
/// </summary>
internal interface IEventHandler
{
    void Handle(ekq p0);
}
