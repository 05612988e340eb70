/// <summary>
/// Empty sealed class that declares no members and carries no state.
/// </summary>
internal sealed class PlaceholderType
{
}
