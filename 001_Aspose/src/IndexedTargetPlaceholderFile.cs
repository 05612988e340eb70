/// <summary>
/// Declares an internal sealed class with no members or behavior.
/// </summary>
internal sealed class IndexedTargetPlaceholderFile
{
}
