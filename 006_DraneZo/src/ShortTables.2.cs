/*
 * Static holder for one readonly short array; the reference cannot be reassigned, but its elements
 * can still change.
 */
#nullable disable
#pragma warning disable CS1591
internal static class ShortTables
{
  public static readonly short[] Values;
}
