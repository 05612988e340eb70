/// <summary>
/// Reports alive, read-only, sealed and held flags, plus a state object, a state name and a content
/// stream.
/// </summary>
internal interface IStateHolder
{
    bool IsAlive();
    bool IsReadOnlyState();
    bool IsSealed();
    bool IsHeld();
    object GetState();
    string GetStateName();
    System.IO.Stream GetContentStream();
}
