/*
 * Strips hidden data from a Document in place. Sanitize runs the optional steps chosen by the
 * options in a fixed order. It then always runs OptimizeResources, so objects and streams left
 * unreferenced by those steps are dropped. SanitizeAllToImages first rasterizes every page into a
 * JPEG background artifact, then runs Sanitize with the All() options and page conversion switched
 * off. Script cleanup covers document actions, page actions, and additional-action (/AA)
 * dictionaries in the catalog, in pages, and in form XObjects reached recursively through page
 * resources.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo.Optimization;

namespace DraneZo.Security.HiddenDataSanitization;

/// <summary>
/// Provides methods to remove hidden metadata and private information from PDF.
/// </summary>
public sealed class HiddenDataSanitizer
{
    /// <summary>
    /// Read on every Sanitize call, so one sanitizer can be reused across documents with the same
    /// settings.
    /// </summary>
    private readonly HiddenDataSanitizationOptions options;

    /// <summary>
    /// Initializes a new instance of the <see cref="HiddenDataSanitizer"/> class.
    /// </summary>
    /// <param name="options">Sanitization options.</param>
    public HiddenDataSanitizer(HiddenDataSanitizationOptions options)
    {
        // Not checked for null; a null value fails at the first option read in Sanitize.
        this.options = options;
    }

    /// <summary>
    /// Convert document to collection of image artifacts and remove all hidden metadata and private information from PDF.
    /// </summary>
    /// <param name="document">Document to sanitize.</param>
    /// <param name="dpi">Final images dpi.</param>
    public static void SanitizeAllToImages(Document document, int dpi = 150)
    {
        // Rasterizing first means the later steps work on pages whose original content and form,
        // image and font resources are already cleared.
        ConvertPagesToImages(document, dpi);

        var sanitizationOptions = HiddenDataSanitizationOptions.All();
        // Turned off so Sanitize does not rasterize a second time at options.ImageDpi; the dpi
        // argument given here is the only resolution used.
        sanitizationOptions.ConvertPagesToImages = false;
        var sanitizer = new HiddenDataSanitizer(sanitizationOptions);
        sanitizer.Sanitize(document);
    }

    /// <summary>
    /// Removes hidden metadata and private information from the PDF based on the options provided in the constructor.
    /// </summary>
    /// <param name="document">Document to sanitize.</param>
    public void Sanitize(Document document)
    {
        if (options.RemoveMetadata)
        {
            RemoveMetadata(document);
        }
        if (options.RemoveAttachments)
        {
            RemoveAttachment(document);
        }
        // Annotations are removed before forms are flattened, and RemoveAnnotations keeps widget
        // annotations, so the form fields are still there for Flatten to act on.
        if (options.RemoveAnnotations)
        {
            RemoveAnnotations(document);
        }
        if (options.FlattenLayers)
        {
            FlattenLayers(document);
        }
        if (options.FlattenForms)
        {
            document.Form.Flatten();
        }
        if (options.RemoveJavaScriptsAndActions)
        {
            RemoveJavaScriptsAndActions(document);
        }
        if (options.RemoveSearchIndexAndPrivateInfo)
        {
            RemoveSearchIndexAndPrivateInfo(document);
        }
        // Rasterizing runs after the other optional steps, so the image shows each page after
        // annotations, layers and forms were processed.
        if (options.ConvertPagesToImages)
        {
            ConvertPagesToImages(document, options.ImageDpi);
        }
        // Unused objects and streams are removed always.
        var optimizationOptions = new OptimizationOptions
        {
            RemoveUnusedObjects = true,
            RemoveUnusedStreams = true
        };
        // Image compression settings are copied only when pages were not rasterized; when
        // ImageCompressionOptions is null, the defaults of OptimizationOptions stay.
        if (!options.ConvertPagesToImages && options.ImageCompressionOptions != null)
        {
            optimizationOptions.ImageCompressionOptions.CompressImages = options.ImageCompressionOptions.CompressImages;
            optimizationOptions.ImageCompressionOptions.ResizeImages = options.ImageCompressionOptions.ResizeImages;
            optimizationOptions.ImageCompressionOptions.Encoding = options.ImageCompressionOptions.Encoding;
            optimizationOptions.ImageCompressionOptions.ImageQuality = options.ImageCompressionOptions.ImageQuality;
            optimizationOptions.ImageCompressionOptions.MaxResolution = options.ImageCompressionOptions.MaxResolution;
            optimizationOptions.ImageCompressionOptions.Version = options.ImageCompressionOptions.Version;
        }

        // Runs on every call, even when every option is false.
        document.OptimizeResources(optimizationOptions);
    }

    private void FlattenLayers(Document document)
    {
        foreach (var page in document.Pages)
        {
            // Each layer of each page is flattened; pages without layers pass through unchanged.
            foreach (var layer in page.Layers)
            {
                layer.Flatten(true);
            }
        }
    }

    private static void ConvertPagesToImages(Document document, int dpi)
    {
        // One device at the requested resolution renders every page, so all images share the same
        // dpi, for example 150 by default.
        var device = new JpegDevice(new Resolution(dpi));
        foreach (var page in document.Pages)
        {
            ConvertPageToImage(page, device);
        }
    }

    private static void ConvertPageToImage(Page page, JpegDevice device)
    {
        using var memoryStream = new MemoryStream();
        device.Process(page, memoryStream);
        // Rewound so the artifact reads the JPEG from its first byte rather than from the end the
        // device left.
        memoryStream.Position = 0;
        // The page body and its form, image and font resources are cleared so no text or vector
        // data remains beside the image; the null-conditional calls skip resource collections that
        // are absent.
        page.Contents.Clear();
        page.Resources.Forms?.Clear();
        page.Resources.Images?.Clear();
        page.Resources.Fonts?.Clear();
        page.Artifacts.Add(new BackgroundArtifact { BackgroundImage = memoryStream });
    }

    private void RemoveMetadata(Document document)
    {
        // XMP is replaced with an empty stream and the Info dictionary is emptied before the
        // deeper scan below.
        document.SetXmpMetadata(Stream.Null);
        document.Info.Clear();

        var contentBuilder = document.EngineDocument.GetContext().Scope();
        // Every reference reported by the scope is resolved; any object that is a dictionary loses
        // the five info keys, and non-dictionary objects are skipped.
        foreach (var reference in contentBuilder.GetStateInfo())
        {
            var entry = contentBuilder.Resolve(reference);
            var metadataMainDictionary = entry?.ToDictionary();
            if (metadataMainDictionary == null)
            {
                continue;
            }

            if (metadataMainDictionary.ContainsKey("/Title"))
            {
                metadataMainDictionary.Remove("/Title");
            }
            if (metadataMainDictionary.ContainsKey("/Author"))
            {
                metadataMainDictionary.Remove("/Author");
            }
            if (metadataMainDictionary.ContainsKey("/Subject"))
            {
                metadataMainDictionary.Remove("/Subject");
            }
            if (metadataMainDictionary.ContainsKey("/Keywords"))
            {
                metadataMainDictionary.Remove("/Keywords");
            }
            if (metadataMainDictionary.ContainsKey("/Creator"))
            {
                metadataMainDictionary.Remove("/Creator");
            }
        }

        document.RemoveMetadata();
    }

    private void RemoveAttachment(Document document)
    {
        document.EmbeddedFiles.Delete();
    }

    private void RemoveAnnotations(Document document)
    {
        foreach (var page in document.Pages)
        {
            // Walks backwards from Count down to 1 because the collection is indexed from one;
            // deleting the last item first keeps lower indices valid. With Count 3, index 3 goes,
            // then 2, then 1.
            for (var j = page.Annotations.Count; j >= 1; j--)
            {
                var annotation = page.Annotations[j];
                // Widget annotations are kept because they carry form fields.
                if (annotation is not WidgetAnnotation)
                {
                    // The redaction is applied before the annotation is deleted, so the marked
                    // content itself is removed, not just the mark.
                    if (annotation is RedactionAnnotation redactionAnnotation)
                        redactionAnnotation.Redact();
                    page.Annotations.Delete(annotation);
                }
            }
        }
    }

    private void RemoveJavaScriptsAndActions(Document document)
    {
        RemoveDocumentActions(document);

        RemovePageActions(document);

        // Runs after document and page actions are cleared, with true as its flag argument.
        JavaScriptCleaner.RemoveEmbeddedJavaScript(document, true);
    }

    private void RemovePageActions(Document document)
    {
        foreach (var page in document.Pages)
        {
            // Remove page close/open actions, that contain JavaScript
            if (IsJavaScriptAction(page.Actions.OnClose))
            {
                // Set to null only for action types IsJavaScriptAction matches; other open and
                // close actions stay.
                page.Actions.OnClose = null;
            }
            if (IsJavaScriptAction(page.Actions.OnOpen))
            {
                page.Actions.OnOpen = null;
            }
        }
    }

    private void RemoveDocumentActions(Document document)
    {
        // Remove document-level JavaScripts
        foreach (var javascriptKey in document.JavaScript.Keys)
        {
            document.JavaScript.Remove(javascriptKey);
        }
        //remove open action
        document.OpenAction = null;;
        //remove document actions
        var documentActions = document.Actions;
        if (IsJavaScriptAction(documentActions.AfterPrinting))
        {
            documentActions.AfterPrinting = null;;
        }
        if (IsJavaScriptAction(documentActions.AfterSaving))
        {
            documentActions.AfterSaving = null;;
        }
        if (IsJavaScriptAction(documentActions.BeforeClosing))
        {
            documentActions.BeforeClosing = null;;
        }
        if (IsJavaScriptAction(documentActions.BeforePrinting))
        {
            documentActions.BeforePrinting = null;;
        }
        if (IsJavaScriptAction(documentActions.BeforeSaving))
        {
            documentActions.BeforeSaving = null;;
        }
    }

    private bool IsJavaScriptAction(PdfAction? pdfAction)
    {
        // URI, JavaScript and launch actions all count as removable; any other action type, or
        // null, returns false.
        if (pdfAction is GoToURIAction || pdfAction is JavascriptAction || pdfAction is LaunchAction)
        {
            return true;
        }

        return false;
    }

    private void RemoveJavaScript(INameValueMap? dictionary, IContentBuilder contentBuilder)
    {
        // Returns without change when the dictionary is null, has no /AA key, or its /AA value is
        // not a dictionary.
        if (dictionary == null || !dictionary.ContainsKey("/AA"))
        {
            return;
        }

        var aa = dictionary["/AA"].ToDictionary();
        if (aa == null)
        {
            return;
        }

        // The streams under /WC, /WS and /DS are deleted as objects before /AA itself is removed,
        // so their data leaves the document too.
        RemoveJavaScriptFromAaEntry(aa, contentBuilder, "/WC");
        RemoveJavaScriptFromAaEntry(aa, contentBuilder, "/WS");
        RemoveJavaScriptFromAaEntry(aa, contentBuilder, "/DS");

        dictionary.Remove("/AA");
    }

    private void RemoveJavaScriptFromAaEntry(INameValueMap aa, IContentBuilder contentBuilder, string key)
    {
        if (!aa.ContainsKey(key))
        {
            return;
        }

        // An entry whose value is not a stream is left in place.
        var wc = aa[key].ToStream();

        if (wc == null)
        {
            return;
        }

        // The stream object is removed through the content builder by its path, then its key is
        // dropped from the dictionary.
        contentBuilder.RemoveObject(wc.GetPath());
        aa.Remove(key);
    }

    private void TraverseXFormObjects(Resources? resources)
    {
        // Each top-level call starts with an empty visited set.
        TraverseXFormObjects(resources, new HashSet<int>());
    }

    private void TraverseXFormObjects(Resources? resources, HashSet<int> traversedXFormObjects)
    {
        if (resources?.Forms == null)
        {
            return;
        }

        foreach (var form in resources.Forms)
        {
            // The /AA cleanup runs on every encounter of a form, even one already visited; only
            // the recursion below is limited.
            if (form.EngineObject.ToDictionary().ContainsKey("/AA"))
            {
                var aa = form.EngineObject.ToDictionary()["/AA"].ToDictionary();
                RemoveJavaScript(aa, form.OwnerDocument.EngineDocument.GetContext().Scope());
                RemoveAdditionalMethodsForXFormObjects(aa);
            }

            // HashSet.Add returns false for an object id already seen, so a form shared by several
            // resources, or one that refers back to itself, is descended into only once.
            if (traversedXFormObjects.Add(form.EngineObject.GetObjectId()))
            {
                TraverseXFormObjects(form.GetResources(), traversedXFormObjects);
            }
        }
    }

    private void RemoveAdditionalMethodsForXFormObjects(INameValueMap mainDictionary)
    {
        if (mainDictionary == null)
        {
            return;
        }

        // Keys are gathered first and removed afterwards, so the dictionary is not changed while
        // it is being enumerated.
        var methodsToRemove = new List<string>();

        foreach (var scriptMethod in mainDictionary.Keys())
        {
            // nameof yields "Keys", and the comparison ignores case; every key that does not equal
            // it is removed.
            if (!scriptMethod.Equals(nameof(mainDictionary.Keys), StringComparison.OrdinalIgnoreCase)) //For some reason some files contain "/Keys" key.
            {
                methodsToRemove.Add(scriptMethod);
            }
        }

        foreach (var method in methodsToRemove)
        {
            mainDictionary.Remove(method);
        }
    }

    private void RemoveSearchIndexAndPrivateInfo(Document document)
    {
        var pdfDict = document.EngineDocument.GetContext().GetCatalog();

        // The catalog's additional actions are cleaned first, then each page's, then the form
        // XObjects in each page's resources.
        if (pdfDict.ContainsKey("/AA"))
        {
            var aa = pdfDict["/AA"].ToDictionary();
            RemoveJavaScript(aa, pdfDict.Scope());
            RemoveAdditionalMethodsForXFormObjects(aa);
        }

        foreach (var page in document.Pages)
        {
            // Remove page-based JavaScript actions and remove additional methods
            if (page.PageDictionary.ToDictionary().ContainsKey("/AA"))
            {
                var aa = page.PageDictionary.ToDictionary()["/AA"].ToDictionary();
                // The scope of the catalog is used as the content builder for page-level removals
                // as well.
                RemoveJavaScript(aa, pdfDict.Scope());
                RemoveAdditionalMethodsForXFormObjects(aa);
            }

            // Page Resources may contain xform elements, which may impact search index and private info
            if (page.Resources != null)
            {
                TraverseXFormObjects(page.Resources);
            }
        }
    }
}
