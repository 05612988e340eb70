using System;
using System.Diagnostics;
using System.IO;

using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark;

/// <summary>
/// Represents object used for watermarking different documents. This class can be used only to read data from source document.
/// </summary>
public partial class Watermarker : IDisposable
{
    /// <summary>
    /// The loaded document. Every search, save, image and preview call goes through it, and Dispose
    /// releases it.
    /// </summary>
    private readonly Content content;
    private int imageCount;
    /// <summary>
    /// Its elapsed time is copied into the WatermarkResult of every Save overload.
    /// </summary>
    private readonly Stopwatch stopwatch;

    /// <inheritdoc />
    public SearchableObjects SearchableObjects => content.GetSearchableObjects();
    /// <inheritdoc />
    public void Dispose()
    {
        content.Dispose();
    }
    /// <inheritdoc />
    public IDocumentInfo GetDocumentInfo()
    {
        return content.GetDocumentInfo();
    }
    /// <summary>
    /// Saves document back to the same stream it was loaded from or if loaded from file path then save back to the same path.
    /// </summary>
    /// <returns>Watermarking result which can be used to show saving performance metrics.</returns>
    public WatermarkResult Save()
    {
        // The length is read before saving because Save writes back to the same source, so the two
        // readings give the before and after sizes of one stream or file.
        long sizeAfterSave = default;
        var sizeBeforeSave = content.GetSource().GetLength();
        content.Save();
        stopwatch.Stop();
        var fileSize = content.GetSource().GetLength();
        sizeAfterSave = fileSize;
        var result = new WatermarkResult(sizeBeforeSave, stopwatch.Elapsed, sizeAfterSave, imageCount);
        return result;
    }
    /// <summary>
    /// Saves document to the specified file path.
    /// </summary>
    /// <param name="filePath">The path to save file with watermark.</param>
    /// <returns>Watermarking result which can be used to show saving performance metrics.</returns>
    public WatermarkResult Save(string filePath)
    {
        long sizeAfterSave = default;
        // A missing target counts as size zero. For example, a new 120000-byte file reports 0
        // before and 120000 after.
        var sizeBeforeSave = File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
        content.SaveAs(filePath);
        var fileSize = new FileInfo(filePath).Length;
        sizeAfterSave = fileSize;
        var result = new WatermarkResult(sizeBeforeSave, stopwatch.Elapsed, sizeAfterSave, imageCount);
        return result;
    }
    /// <summary>
    /// Saves document using the specified save options.
    /// </summary>
    /// <param name="options">Save options</param>
    /// <returns>Watermarking result which can be used to show saving performance metrics.</returns>
    public WatermarkResult Save(SaveOptions options)
    {
        long sizeAfterSave = default;
        var sizeBeforeSave = content.GetSource().GetLength();
        content.Save(options);
        var fileSize = content.GetSource().GetLength();
        sizeAfterSave = fileSize;
        var result = new WatermarkResult(sizeBeforeSave, stopwatch.Elapsed, sizeAfterSave, imageCount);
        return result;
    }
    /// <summary>
    /// Saves modified document to destination file path using the specified save options.
    /// </summary>
    /// <param name="filePath">The path to save document to.</param>
    /// <param name="options">Save options</param>
    /// <returns>Watermarking result which can be used to show saving performance metrics.</returns>
    public WatermarkResult Save(string filePath, SaveOptions options)
    {
        long sizeAfterSave = default;
        var sizeBeforeSave = content.GetSource().GetLength();
        content.SaveAs(filePath, options);
        var fileSize = new FileInfo(filePath).Length;
        sizeAfterSave = fileSize;
        var result = new WatermarkResult(sizeBeforeSave, stopwatch.Elapsed, sizeAfterSave, imageCount);
        return result;
    }
    /// <summary>
    /// Generates preview of document with watermarks.
    /// </summary>
    /// <param name="previewOptions">The preview options.</param>
    public void GeneratePreview(PreviewOptions previewOptions)
    {
        content.GeneratePreview(previewOptions);
    }
    /// <summary>
    /// Searches all possible watermarks in document.
    /// </summary>
    /// <returns>Returns collection of all possible watermarks found in document.</returns>
    public PossibleWatermarkCollection Search()
    {
        // Uses the criteria overload with a criteria that accepts every candidate.
        return Search(new AcceptAllCriteria());
    }
    /// <summary>
    /// Gets watermarkable images in document.
    /// </summary>
    /// <param name="searchCriteria">The image search criteria.</param>
    /// <returns>Returns collection of watermarkable images.</returns>
    public WatermarkableImageCollection GetImages(ImageSearchCriteria searchCriteria)
    {
        var images = content.FindImages(searchCriteria);
        return images;
    }

    /// <summary>
    /// Gets watermarkable images in document.
    /// </summary>
    /// <returns>Returns collection of watermarkable images.</returns>
    public WatermarkableImageCollection GetImages()
    {
        // Null criteria is passed on to the content search unchanged.
        var images = GetImages(null);
        return images;
    }
    /// <summary>
    /// Gets the document representation depending on its type. As example for PowerPoint format will be returned object which represents <see cref="content">PowerPointContent</see>.
    /// </summary>
    /// <typeparam name="T">The document representation type.</typeparam>
    /// <returns>Document representation.</returns>
    /// <exception cref="InvalidCastException">Internal document representation is null or not of required type.</exception>
    public T GetContent<T>() where T : Content
    {
        // The pattern fails both when content is null and when it is another type, so both cases
        // throw InvalidCastException and never return null.
        if (!(content is T typedContent))
        {
            throw new InvalidCastException(string.Format(StringLookup.GetString(1145185947), typeof(T)));
        }

        return typedContent;
    }
    /// <summary>
    /// Builds a separate settings object: a new SearchableObjects with the six per-format entries
    /// assigned across, and the same logger instance reused.
    /// </summary>
    private static WatermarkerSettings CloneSettings(WatermarkerSettings settings)
    {
        var searchableObjectsCopy = new SearchableObjects();
        searchableObjectsCopy.SpreadsheetSearchableObjects = settings.SearchableObjects.SpreadsheetSearchableObjects;
        searchableObjectsCopy.DiagramSearchableObjects = settings.SearchableObjects.DiagramSearchableObjects;
        searchableObjectsCopy.PresentationSearchableObjects = settings.SearchableObjects.PresentationSearchableObjects;
        searchableObjectsCopy.WordProcessingSearchableObjects = settings.SearchableObjects.WordProcessingSearchableObjects;
        searchableObjectsCopy.PdfSearchableObjects = settings.SearchableObjects.PdfSearchableObjects;
        searchableObjectsCopy.EmailSearchableObjects = settings.SearchableObjects.EmailSearchableObjects;
        return new WatermarkerSettings
        {
            SearchableObjects = searchableObjectsCopy, Logger = settings.Logger
        };
    }
}
