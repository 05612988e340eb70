/// <summary>
/// Handles an event from a sender, carrying ObjectArgs data.
/// </summary>
internal interface IObjectEventHandler
{
    void Handle(object sender, ObjectArgs args);
}
