/// <summary>
/// Reports ready and active flags, a status node collection, and a limit that may be null.
/// </summary>
internal interface IStateSource
{
    bool IsReady();

    bool IsActive();

    INodeCollection GetStatus();

    int? GetLimit();
}
