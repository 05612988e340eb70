/*
 * Lazily yields the provider's entries, cast to an entry sequence, keeping only those whose check
 * against the provider returns true.
 */
using System.Collections;
using System.Collections.Generic;
internal static class ItemEnumerationExtensions
{
public static System.Collections.Generic.IEnumerable<ItemEntry> EnumerateEntries(this IOutlineProvider a)
{
foreach (ItemEntry c in (System.Collections.Generic.IEnumerable<ItemEntry>)(object)a)
{
if (c.__n24bcc2ea1cfb4a46bf2777e9(a))
{
yield return c;
}
}
}
}
