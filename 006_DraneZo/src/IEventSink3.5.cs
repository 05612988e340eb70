/// <summary>
/// Single callback method that receives an IVisitor from whoever raises the event.
/// </summary>
interface IEventSink3
{
    void OnEvent(IVisitor visitor);
}
