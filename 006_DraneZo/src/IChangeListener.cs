/// <summary>
/// Receives create, update and remove notifications, each with a source and arguments.
/// </summary>
internal interface IChangeListener
{
    void OnCreate(ChangeSource source, ChangeArgs args);
    void OnUpdate(ChangeSource source, ChangeArgs args);
    void OnRemove(ChangeSource source, ChangeArgs args);
}
