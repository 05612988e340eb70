/// <summary>
/// Resolves a dgv path to a ContentRef.
/// </summary>
internal interface IPathResolver
{
    ContentRef Resolve(dgv path);
}
