/// <summary>
/// Empty internal sealed class with no members, holding no state.
/// </summary>
internal sealed class EmptyHelper
{
}
