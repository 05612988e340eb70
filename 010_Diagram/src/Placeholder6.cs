/// <summary>
/// Empty sealed class with no members or state.
/// </summary>
internal sealed class Placeholder6
{
}
