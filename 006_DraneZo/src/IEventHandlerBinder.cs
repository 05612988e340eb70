/// <summary>
/// Handles an event, given its sender and its EventArgsBase arguments.
/// </summary>
internal interface IEventHandlerBinder
{
    void HandleEvent(object sender, EventArgsBase args);
}
