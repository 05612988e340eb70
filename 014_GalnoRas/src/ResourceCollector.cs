/*
 * Captures each resource that an HTML save emits into its own MemoryStream, paired with the
 * resource in savedResources so a caller can read both after saving. Disposing the collector
 * disposes every one of those streams.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Aspose.Html;
using Aspose.Html.Saving;
using Aspose.Html.Saving.ResourceHandlers;

internal sealed class ResourceCollector:ResourceHandler,IDisposable{
  public List<Tuple<Stream,Resource>>savedResources;

  public ResourceCollector()
  {
    savedResources=new List<Tuple<Stream,Resource>>();
  }

  public override void HandleResource(Resource resource,ResourceHandlingContext context)
  {
    var stream=new MemoryStream();
    // The pair is recorded before saving, so the stream is still tracked for disposal even if Save
    // throws.
    savedResources.Add(Tuple.Create<Stream,Resource>(stream,resource));
    // The output URL is built from the resource's bare file name with "@resources/" as its base.
    resource.WithOutputUrl(new Url(Path.GetFileName(resource.OriginalUrl.Pathname),"@resources/")).Save(stream,context);
  }

  protected void DisposeResources(bool disposing)
  {
    if(!disposing)return;
    foreach(var tuple in savedResources){tuple.Item1.Dispose();}
  }

  public void Dispose(){DisposeResources(true);GC.SuppressFinalize(this);}
}
