/*
 * Builds JSON strings that describe a document's pages as img tags. Each entry point first asks
 * the viewing service to generate page images and caps the returned page count at three when the
 * license checker is not ready. It then reads the page size, gets one image URL per page from a
 * URL creator or a caller-supplied delegate, and formats the tags into a JSON template. All
 * services are created once in the constructor and shared by every call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using Galnoras.Engine.Viewing;
using Galnoras.Web.UI;

internal sealed class PageImageService : IWatermarkedUrlBuilder
{
    private readonly IViewingService viewingService;
    private readonly IUrlsCreator urlsCreator;
    private readonly string rootStoragePath;
    private readonly string cachePath;
    private readonly IBoolProvider licenseChecker;
    private readonly IPageLimiter pageLimiter;
    private readonly IViewingServiceFactory viewingFactory;

    private IRootPathFinder rootPathFinder;

    /// <summary>
    /// Order matters here: the root path finder must exist before the storage and cache paths are
    /// read, and both paths must be known before the factory creates the viewing service.
    /// </summary>
    public PageImageService()
    {
        urlsCreator = new UrlsCreator();
        rootPathFinder = new RootPathFinder();
        rootStoragePath = rootPathFinder.GetRootStoragePath();
        cachePath = rootPathFinder.GetCachePath();
        viewingFactory = new ViewingServiceFactory();
        viewingService = viewingFactory.CreateViewingService(rootStoragePath, cachePath);
        licenseChecker = new LicenseChecker();
        pageLimiter = new PageLimiter();
    }

    #region document page images
    /// <summary>
    /// get urls for images of document's pages
    /// </summary>
    /// <returns>json string</returns>
    public string GetImageUrls(string path, IImageUrlCreator imageUrlCreator, string displayName = null, string watermarkText = null, int? renderPageIndex = null, WatermarkPosition watermarkPosition = WatermarkPosition.Diagonal, float angle = 0)
    {
        // Internal variant: URLs come from the given creator, no license name is sent, and the
        // watermark settings pass straight through.
        return GetImageUrls(path, false, imageUrlCreator, null, null, displayName, watermarkText, renderPageIndex, watermarkPosition, angle);
    }

    /// <summary>
    /// get urls for images of document's pages
    /// </summary>
    /// <returns>json string</returns>
    public string GetImageUrls(string path, Func<string, int, int, string[]> getImageUrls, string licenseName, string displayName = null)
    {
        // External variant: the delegate supplies the URLs, licenseName is written into the lic
        // field, and no watermark text is passed.
        return GetImageUrls(path, true, null, getImageUrls, licenseName, displayName, null, null, WatermarkPosition.Diagonal, 0);
    }

    private string GetImageUrls(string path, bool isExternal, IImageUrlCreator imageUrlCreator, Func<string, int, int, string[]> getImageUrls, string licenseName, string displayName, string watermarkText, int? renderPageIndex, WatermarkPosition watermarkPosition, float angle)
    {
        // Only the closing of the img tag differs between the two paths; external callers get a
        // self-closing tag.
        var imgTemplate = isExternal ? "<img src=\"{0}\" />" : "<img src=\"{0}\">";

        var pageCount = viewingService.GeneratePageImages(path,
         new ViewingOptions
         {
             KeepAspectRatio = true,
             UsePdf = true,
             SplitPdf = false,
             Width = null,
             Quality = 100,
             CheckFileDateTime = true,
             FirstPage = 0,
             PageCount = 1
         }, null);
        bool isLicensed = licenseChecker.IsReady();
        if (!isLicensed)
        {
            // Example: a 10-page document yields 3 tags when unlicensed, while a 2-page document
            // stays at 2.
            pageCount = (pageCount <= 3) ? pageCount : 3;
            pageLimiter.__n2441b9252e093bb4e41808d7();
        }

        int width = viewingService.GetPageSize(path, slice: true, newWidth: null, quality: 100).Width;

        StringBuilder pages = new StringBuilder();

        string[] urls;
        if (isExternal)
        {
            // The delegate receives the path, a start index of 0 and the possibly capped count;
            // every element of the array it returns becomes one img tag.
            urls = getImageUrls(path, 0, pageCount);
        }
        else
        {
            urls = imageUrlCreator.GetImageUrlsInternal(path, 0, pageCount, width, 100, true, watermarkText, renderPageIndex, watermarkPosition, angle, isExternal);
        }
        foreach (var pageImageUrl in urls)
        {
            pages.AppendFormat(imgTemplate, pageImageUrl);
        }

        // The title is the file name of path unless displayName is non-empty. In the template
        // below, doubled braces are literal braces for string.Format, and the StringBuilder's text
        // fills mainHTML.
        string name = Path.GetFileName(path);
        var title = name;
        if (!string.IsNullOrEmpty(displayName))
        {
            title = displayName;
        }

        const string json = "{{\"title\" : \"{0}\", \"lic\" : \"{1}\", \"mainHTML\" : \"{2}\"}}";

        return string.Format(json, title, licenseName ?? string.Empty, pages);
    }

    /// <summary>
    /// Gets html with images for each page
    /// </summary>
    /// <param name="path">Path to document</param>
    public string GetImageUrls(string path)
    {
        IImageUrlCreator imageUrlCreator = urlsCreator;
        return GetImageUrls(path, imageUrlCreator);
    }

    /// <summary>
    /// Runs the same generation and capping steps as the private overload, but the JSON also
    /// carries the page width and height. It always passes true as the last argument to the URL
    /// creator, with no watermark text.
    /// </summary>
    public string GetImageUrls(string path, IImageUrlCreator imageUrlCreator)
    {
        var pageCount = viewingService.GeneratePageImages(path,
        new ViewingOptions
        {
            KeepAspectRatio = true,
            UsePdf = true,
            SplitPdf = false,
            Width = null,
            Quality = 100,
            CheckFileDateTime = true,
            FirstPage = 0,
            PageCount = 1
        }, null);
        bool isLicensed = licenseChecker.IsReady();
        if (!isLicensed)
        {
            pageCount = (pageCount <= 3) ? pageCount : 3;
            pageLimiter.__n2441b9252e093bb4e41808d7();
        }

        Size pageSize = viewingService.GetPageSize(path, slice: true, newWidth: null, quality: 100);
        int width = pageSize.Width;
        int height = pageSize.Height;

        IImageUrlCreator imgCreator = imageUrlCreator;
        var urls = imgCreator.GetImageUrlsInternal(path, 0, pageCount, width, 100, true, null, null, WatermarkPosition.Diagonal, 0, true);

        StringBuilder pages = new StringBuilder();
        foreach (var pageImageUrl in urls)
        {
            pages.AppendFormat("<img src=\"{0}\">", pageImageUrl);
        }

        const string json = "{{\"width\" : {0}, \"height\" : {1}, \"images\" : [{2}], \"token\" : \"\", \"lic\" : \"\"}}";
        return string.Format(json, width, height, pages);
    }
    #endregion
}
