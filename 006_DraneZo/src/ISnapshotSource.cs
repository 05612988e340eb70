/// <summary>
/// Returns a BorderElement snapshot through its single method.
/// </summary>
internal interface ISnapshotSource
{
    global::BorderElement GetSnapshot();
}
