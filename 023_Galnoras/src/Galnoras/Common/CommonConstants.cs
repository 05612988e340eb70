/*
 * Shared string constants: the HTML resource directory name "r" and the lookup key strings for the
 * bucket, cache bucket, cache folder and cache-storage download folder.
 */
namespace Galnoras.Common
{
    public static class CommonConstants
    {
        public const string HtmlResourceDirectory = "r";
        
        public const string BucketNameKey = "BucketName";
        public const string CacheBucketNameKey = "CacheBucketName";
        public const string CacheFolderKey = "CacheFolder";
        public const string DownloadFolderForCacheStorageKey = "DownloadFolderForCacheStorageKey";
    }
}
