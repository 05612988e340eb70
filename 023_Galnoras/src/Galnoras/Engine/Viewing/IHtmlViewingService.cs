/*
 * HTML viewing contract: GenerateHtmlViaPdf renders document pages to HTML, and page HTML,
 * embedded resources and CSS are fetched per document path.
 */
using System;

namespace Galnoras.Engine.Viewing
{
    public interface IHtmlViewingService : IViewingService
    {
        /// <summary>
        /// firstPage and pageCount are nullable; the flags choose PNG images, complete Word
        /// conversion, tolerance of a missing document and custom temp storage.
        /// </summary>
        int GenerateHtmlViaPdf(
            string filePath
            , Func<string, string> htmlWithImageCreator
            , string prefixForResourceUrlsInHtml
            , string prefixForResourceUrlsInHtmlFiles
            , int? firstPage
            , int? pageCount
            , bool usePngImagesForHtmlBasedEngine
            , bool convertWordDocumentsCompletely
            , bool ignoreDocumentAbsence
            , bool saveToCustomTempStorage
            );

        string GetPageHtml(string filePath, int pageIndex);

        byte[] GetResourceForHtml(string documentPath, string imagePath, bool relativeToOriginal);

        string GetDocumentCss(string filePath);
    }
}
