/*
 * Renders document pages to images through the base HTML viewing service and returns their virtual
 * paths from cache storage. The provider-based constructor builds file storage from a provider
 * code and options. When a bucket name is given, it can also build separate cache storage from the
 * same options. GetPageImageUrlsOnThirdPartyStorage generates the images first, then maps each
 * page index through GetFileVirtualPath.
 */
using System.Collections;
using System.IO;
using Galnoras.Common;
using Galnoras.Storage;


namespace Galnoras.Engine.Viewing
{
public class ThirdPartyViewingService
: HtmlViewingService, IHtmlViewingService, IThirdPartyViewingService
{
public ThirdPartyViewingService(string rootStoragePath, byte storageProvider, Hashtable storageProviderOptions, string cacheBucketName = null)
:base(rootStoragePath,
  FileStorageFactoryForWebControl.CreateForProvider((StorageProvider)storageProvider,
  storageProviderOptions) ,null, null)
{
 // The options Hashtable is changed in place, so the caller's table also gets the added entries.
 if (cacheBucketName != null)
{ storageProviderOptions[StringResolver.DecodeString(-573994851)] = cacheBucketName;
 object bucketName = storageProviderOptions[StringResolver.DecodeString(-573994770)];
 if (bucketName != null)
{ string cacheBucket = (string)bucketName;
  storageProviderOptions[StringResolver.DecodeString(-573994795)] = cacheBucket;
  // This uses the same provider with the changed options; if the looked-up entry is null,
  // _cacheStorage is not set here.
  _cacheStorage = FileStorageFactoryForWebControl.CreateForProvider((StorageProvider)storageProvider, storageProviderOptions);
}}}

public ThirdPartyViewingService(string rootStoragePath, string workingFolder)
: base(rootStoragePath, workingFolder)
{
}

protected ThirdPartyViewingService(string storageFolder, IFileStorage unwrappedStorage, string workingFolder = null, IFileStorage tempStorage = null)
: base(storageFolder, unwrappedStorage, workingFolder, tempStorage)
{
}


public string[] GetPageImageUrlsOnThirdPartyStorage(string path, int pageCount, int? quality, int? width, int? height, bool usePdf)
{
// Pages 0 to pageCount-1 are rendered before any URL is built, and a missing document does not
// stop the call.
GeneratePageImages(path, new ViewingOptions
{
KeepAspectRatio = true,
UsePdf = usePdf,
SplitPdf = false,
Width = width,
Height = height,
Quality = quality,
CheckFileDateTime = true,
FirstPage = 0,
PageCount = pageCount,
IgnoreDocumentAbsence = true
}, null);

	string[] urls = new string[pageCount];
// For example, a pageCount of 3 gives URLs for pages 0, 1 and 2.
for (int i = 0; i < pageCount; i++)
{
	var s = GetFileVirtualPath(path, i, quality, width, height, usePdf:usePdf);
	urls[i] = s;
}
return urls;

}

protected string GetFileVirtualPath(string documentPath, int pageNumber, int? quality = null, int? width = null, int? height = null, bool usePdf = false)
{
// The images folder depends on quality, width, height and usePdf, so different options give
// different paths.
string path = Path.Combine(GetCacheRootFolder(), GetImagesFolder(documentPath, quality, width, height, usePdf), string.Format(StringResolver.DecodeString(-573994969), pageNumber));
string virtualPath = GetCacheStorage().GetFileVirtualPath(path);
return virtualPath;
}
}
}
