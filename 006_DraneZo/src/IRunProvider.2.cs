/// <summary>
/// Returns the runs as a list of IPairWriter.
/// </summary>
internal interface IRunProvider
{
    System.Collections.Generic.IList<IPairWriter> GetRuns();
}
