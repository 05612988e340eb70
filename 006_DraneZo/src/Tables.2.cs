/// <summary>
/// Static holder for one shared integer array that is readonly, so only a static initializer or
/// static constructor can assign it.
/// </summary>
internal static class Tables
{
	internal static readonly int[] Indices;
}
