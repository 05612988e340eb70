/// <summary>
/// Resolves a reference against a document's base URI to an item loaded from a document node. It
/// picks one of three registered loaders by the node's kind and caches each loaded item by URI.
/// </summary>
internal sealed class ResourceResolver : ResourceLoaderBase {
    private System.Collections.Generic.Dictionary<ResourceUri, ResourceItem> cache = new System.Collections.Generic.Dictionary<ResourceUri, ResourceItem>();
    private System.Collections.Generic.Dictionary<ResourceTag, ResourceLoader> loaders = new System.Collections.Generic.Dictionary<ResourceTag, ResourceLoader>(){{ ResourceTags.ResourceTagKinds.fbai, new ImageResourceLoader() }, { ResourceTags.ResourceTagKinds.fbar, new FontResourceLoader() }, { ResourceTags.ResourceTagKinds.fbao, new StyleResourceLoader() }};
    public ResourceResolver() {
    }
    public ResourceItem ResolveResource(string reference, ResourceDocument document) {
        if (string.IsNullOrEmpty(reference)) {
            return null;
        }
        ResourceUri uri = new ResourceUri(reference, document.BaseURI);
        if (cache.ContainsKey(uri)) {
            return cache[uri];
        }
        // Past this check the hash must be non-empty, and its first character is dropped before
        // the node lookup, so "#logo" looks up "logo".
        if (ResourceUri.dik.bhev(ResourceDocument.whe.fufx(document), uri, true)) {
            if (uri.Hash == string.Empty) {
                return null;
            }
            ResourceNode node = document.__n0fed9ac51e425021af2ac7b5(uri.Hash.Substring(1));
            if (node == null) {
                return null;
            }
            ResourceLoader loader;
            if (loaders.TryGetValue(ResourceKind.cngs(node).bsmj, out loader)) {
                ResourceItem item = loader.__neec30d03bc836a69accb2cd7(node);
                // Only items produced by a loader are cached, so references that end in null are
                // looked up again on each call.
                cache.Add(uri, item);
                return item;
            }
            return null;
        }
        return null;
    }
    /// <summary>
    /// Drops both dictionaries, so this has to be the final call on this resolver.
    /// </summary>
    public void ReleaseHandlers() {
        if (cache != null) {
            cache = null;
        }
        if (loaders != null) {
            loaders = null;
        }
    }
}
