/*
 * Decides for each resource load whether to let it load normally or skip it, by matching its URI
 * against the whitelist from the load options.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZenbeMex.Loading;
using GalnoRas.Conversion.Options.Load;

[DebuggerNonUserCode]
internal sealed class ResourceWhitelistCallback:IResourceLoadingCallback{
  private readonly IList<string>whitelist;

  public ResourceWhitelistCallback(IResourceLoadingOptions loadOptions)
  {
    // A null list becomes an empty one, so with no whitelist every resource is skipped.
    whitelist=loadOptions.WhitelistedResources??new List<string>();
  }

  public ResourceLoadingAction ResourceLoading(ResourceLoadingArgs args)
  {
    return whitelist.Any(resource=>IsWhitelisted(args.OriginalUri,resource))?ResourceLoadingAction.Default:ResourceLoadingAction.Skip;
  }

  private static bool IsWhitelisted(string uri,string resource)
  {
    if(uri==null||resource==null)return false;
    // A case-insensitive prefix match is checked first, so an empty entry matches every non-null
    // URI.
    if(uri.StartsWith(resource,StringComparison.OrdinalIgnoreCase))return true;
    Uri parsed;
    if(resource.Length==0||!Uri.TryCreate(uri,UriKind.Absolute,out parsed)||string.IsNullOrEmpty(parsed.Host))return false;
    string host=parsed.Host;
    // Otherwise the host must equal the entry or be a subdomain of it: the entry example.com
    // admits cdn.example.com but not badexample.com.
    return host.Equals(resource,StringComparison.OrdinalIgnoreCase)||host.EndsWith("."+resource,StringComparison.OrdinalIgnoreCase);
  }
}
