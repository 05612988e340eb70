/// <summary>
/// Marks a document node by its type alone; it adds no members.
/// </summary>
internal sealed class NotSupportedStyle : DocumentNode
{
}
