/*
 * Holds a replaceable reference to a single WeakCacheEntry.
 */
#nullable disable
internal sealed class WeakCacheHolder
{
  public WeakCacheEntry Entry;
}
