internal sealed partial class CachedResponseHandler : ResponseFilterBase {
    public CachedResponseHandler(RequestContext2 context) : base(context) {
        this.context = context;
    }
    public override ResponseResult HandleRequest(ResponseArgs args) {
        // Ignores args and builds from the pathNode field, keeping the outcome in lastResult as
        // well as returning it.
        lastResult = BuildResult(pathNode);
        return lastResult;
    }
    private ResponseResult BuildResult(IPathNode node) {
        CacheWriter writer = null;
        int length = GetContentLength();
        string content;
        // On a miss, a file-backed entry is registered under the key before its length and
        // checksum are set; on a hit, the stored content is copied into a fresh in-memory writer.
        if (!GetCacheStore().Contains(context.GetCacheKey())) {
            writer = new FileCacheEntry(context.GetCacheKey(), cacheDirectory, FileCacheEntry.DefaultMode);
            GetCacheStore().Add(context.GetCacheKey(), (ICacheStore)writer);
            int checksum = ComputeChecksum(StringTable.Get(1814514983));
            writer.SetLength(length);
            writer.SetChecksum(checksum);
            servedFromCache = false;
        } else {
            CachedEntry entry = GetCacheStore().Get(context.GetCacheKey());
            content = entry.ReadContent();
            writer = new CacheWriter();
            int contentChecksum = ComputeChecksum(content);
            writer.SetLength(length);
            // The count comes from GetContentLength, not from the stored content.
            writer.Write(content, 0, length);
            writer.SetChecksum(contentChecksum);
            // servedFromCache records which branch ran.
            servedFromCache = true;
        }
        // Runs for both branches before the writer is returned as the result.
        ApplyResult(writer);
        return writer;
    }
}
