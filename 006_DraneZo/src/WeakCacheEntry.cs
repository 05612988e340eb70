/*
 * Pairs two weak references with a strongly held ContentBlob.
 */
using System;

#nullable disable
internal sealed class WeakCacheEntry
{
  public WeakReference PrimaryReference;
  public WeakReference SecondaryReference;
  public ContentBlob Content;
}
