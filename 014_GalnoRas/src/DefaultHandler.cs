/// <summary>
/// An exception type that adds no members to ResourceNotFoundException.
/// </summary>
internal sealed class DefaultHandler : ResourceNotFoundException
{
}
