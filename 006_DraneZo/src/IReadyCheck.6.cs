/// <summary>
/// Reports whether the implementing object is ready for use.
/// </summary>
internal interface IReadyCheck
{
    bool IsReady();
}
