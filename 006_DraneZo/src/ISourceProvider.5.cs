/// <summary>
/// Returns a single wqm source.
/// </summary>
internal interface ISourceProvider {
    wqm GetSource();
}
