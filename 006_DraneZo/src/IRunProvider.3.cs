/// <summary>
/// Returns an array of xjy runs for a kog source.
/// </summary>
internal interface IRunProvider
{
    xjy[] GetRuns(kog source);
}
