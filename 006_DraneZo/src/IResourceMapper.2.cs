/// <summary>
/// Takes an error reporter and returns an error reporter.
/// </summary>
internal interface IResourceMapper
{
    ErrorReporter Map(ErrorReporter reporter);
}
