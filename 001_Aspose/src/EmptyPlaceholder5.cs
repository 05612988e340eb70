/// <summary>
/// Declares a sealed class with no members.
/// </summary>
internal sealed class EmptyPlaceholder5
{
}
