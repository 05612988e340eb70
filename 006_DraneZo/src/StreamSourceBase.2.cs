/*
 * A base for stream sources whose stream members do nothing: GetStream returns null, IsClosed
 * returns false and CanWrite returns true. The state it does keep is a source URI, an enabled flag
 * that starts false, a lazily created item store and a key matcher. ApplyFilters calls each
 * integer mapper in order, feeding it the previous result starting from 1, and then applies the
 * store's links to the document. Scan uses the stored or given matcher to switch items off.
 */
using System;
using System.Collections.Generic;
using System.IO;

#nullable disable
internal class StreamSourceBase
{
  private Uri sourceUri;
  private LinkedItemList store;
  private bool enabled;
  private CacheKey3.IKeyMatcher walker;
  public static bool defaultEnabled = true;

  public virtual void SetSourceUri(Uri a) => this.sourceUri = a;

  public Uri GetSourceUri()
  {
    Uri sourceUri = this.sourceUri;
    return sourceUri;
  }

  public bool IsEnabled()
  {
    bool enabled = this.enabled;
    return enabled;
  }

  public void SetEnabled(bool a) => this.enabled = a;

  public void SetStore(LinkedItemList a) => this.store = a;

  protected LinkedItemList GetStore()
  {
    // The store is created on first use, so a source that never calls SetStore still gets an empty
    // store.
    if (this.store == null)
      this.store = new LinkedItemList();
    return this.store;
  }

  public void SetStream(Stream a)
  {
  }

  public Stream GetStream() => (Stream) null;

  public void SetClosed(bool a)
  {
  }

  public bool IsClosed() => false;

  public void Flush()
  {
  }

  public bool CanWrite() => true;

  public void ApplyFilters(DocumentHandle a, IIntegerMapper[] b)
  {
    int result = 1;
    int length = b.Length;
    for (int index = 0; index < length; ++index)
      result = b[index].Map(result, a);
    this.GetStore().ApplyLinks(a);
  }

  public static IResourceStreamProvider CreateStreamSource(bool a) => (IResourceStreamProvider) new StreamSourceBase.ConstantStreamSource(a);

  public void SetWalker(CacheKey3.IKeyMatcher a) => this.walker = a;

  public CacheKey3.IKeyMatcher GetWalker()
  {
    CacheKey3.IKeyMatcher walker = this.walker;
    return walker;
  }

  public void Scan(List<IItem> a)
  {
    CacheKey3.IKeyMatcher filter = this.GetWalker();
    this.Scan(a, filter);
  }

  public void Scan(List<IItem> obj, CacheKey3.IKeyMatcher filter)
  {
    // With no matcher, no item is changed.
    if (filter == null)
      return;
    foreach (IItem item in obj)
    {
      foreach (CacheKey3 cacheKey in item.afyw())
      {
        // One matching key is enough: the item receives afyy(false) and its remaining keys are
        // skipped.
        if (filter.Matches(cacheKey))
        {
          item.afyy(false);
          break;
        }
      }
    }
  }

  internal sealed class ConstantStreamSource : IResourceStreamProvider
  {
    private bool available;

    internal ConstantStreamSource(bool a) => this.available = a;

    public bool IsAvailable() => this.available;
  }
}
