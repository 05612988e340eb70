/// <summary>
/// Static readonly arrays of directions and integer offsets.
/// </summary>
internal static class ResourceTables
{
public static readonly Direction3[] Directions;
internal static readonly int[] Offsets;
}
