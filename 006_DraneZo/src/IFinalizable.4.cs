/// <summary>
/// Reports through IsCompleted whether the implementer has finished.
/// </summary>
internal interface IFinalizable
{
    bool IsCompleted();
}
