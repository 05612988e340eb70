/// <summary>
/// Handler that receives a sender object and a yep argument.
/// </summary>
internal interface IEventHandler
{
    void Handle(object p0, yep p1);
}
