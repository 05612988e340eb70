/// <summary>
/// Receives progress as current and total counts together with an ObjectPath.
/// </summary>
internal interface IProgressCallback
{
    void OnProgress(int current, int total, ObjectPath path);
}
