/*
 * Caches function definitions by hyperlink for one creation context. Load checks the context's
 * cancellation token and returns a cached entry if one exists. Otherwise it requests the content
 * and builds a definition from a scope opened over the response. The response is disposed even
 * when loading fails or is cancelled. StoreResponse can also fill the cache, and Dispose drops
 * both the context and the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading;

#nullable disable
internal sealed partial class ResourceCache : IResourceLoader2, IScopeFactory, IDisposable
{
  private CreationContext context;
  private Dictionary<Hyperlink2, FunctionDefinition> cache;
  private bool cacheResponses = false;

  public ResourceCache(CreationContext a)
  {
    this.context = a;
    this.cache = new Dictionary<Hyperlink2, FunctionDefinition>();
  }

  private CancellationToken GetCancellationToken(ContentResponse a)
  {
    // The response's own token is used when it can be cancelled; otherwise the context's token is
    // used.
    return a.cmcw().CanBeCanceled ? a.cmcw() : this.context.gqxg();
  }

  public FunctionDefinition Load(Hyperlink2 a)
  {
    CancellationToken ct = this.context.gqxg();
    ct.ThrowIfCancellationRequested();
    FunctionDefinition definition;
    if (this.cache.TryGetValue(a, out definition))
      return definition;
    ContentResponse response = new ContentResponse(a);
    try
    {
      response.cmcx(ct);
      using (DocumentStream2 stream = this.CreateScope(response))
      {
        ct.ThrowIfCancellationRequested();
        if (stream.edbv())
          definition = new FunctionDefinition(stream.edbm().exli().ftim(), stream.edbn().elgf(ct));
        // If the stream check fails, definition is still null from TryGetValue, so null is cached
        // and returned for this link on later calls.
        this.cache.Add(a, definition);
      }
    }
    finally
    {
      ((IDisposable) response).Dispose();
    }
    return definition;
  }

  private DocumentStream2 StoreResponse(xhw<DocumentStream2, Hyperlink2, ContentTypeValue, byte[]> a)
  {
    // This runs only when cacheResponses is set, which starts false, and only for the eight listed
    // content types; an entry already present is kept.
    if (this.cacheResponses && a.fxth().edbv() && (a.fxtl() == AttributeNames.nmo.disb || a.fxtl() == AttributeNames.nmo.disc || a.fxtl() == AttributeNames.nmo.disd || a.fxtl() == AttributeNames.nmo.dise || a.fxtl() == AttributeNames.nmo.disf || a.fxtl() == AttributeNames.nmo.disg || a.fxtl() == AttributeNames.nmo.dish || a.fxtl() == AttributeNames.nmo.disi))
    {
      if (!this.cache.ContainsKey(a.fxtj()))
        this.cache.Add(a.fxtj(), new FunctionDefinition(a.fxtl(), a.fxtn()));
    }
    return a.fxth();
  }

  public void Dispose()
  {
    // After this, Load fails on the null context.
    this.context = (CreationContext) null;
    if (this.cache != null)
    {
      this.cache.Clear();
      this.cache = (Dictionary<Hyperlink2, FunctionDefinition>) null;
    }
  }
}
