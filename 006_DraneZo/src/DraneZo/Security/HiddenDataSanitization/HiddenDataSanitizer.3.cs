using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo.Optimization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DraneZo.Security.HiddenDataSanitization
{
    /// <summary>
    /// Removes and sanitize hidden data in PDF according to the options. 
    /// </summary>
    public sealed class HiddenDataSanitizer
    {
        /// <summary>
        /// Read on every Sanitize call. Changing this options object after construction therefore
        /// changes the later runs. The value must not be null, because Sanitize reads its
        /// properties without a check.
        /// </summary>
        private readonly HiddenDataSanitizationOptions _options;

        /// <summary>
        /// Initializes a new instance of the <see cref="HiddenDataSanitizer"/> class.
        /// </summary>
        /// <param name="options">The sanitization options to apply.</param>
        public HiddenDataSanitizer(HiddenDataSanitizationOptions options)
        {
            _options = options;
        }

        /// <summary>
        /// Converts all pages of the document to images and applies all sanitization options.
        /// This removes all selectable text, vector graphics, and structural data, ensuring no hidden metadata remains.
        /// </summary>
        /// <param name="document">The PDF document to sanitize.</param>
        /// <param name="dpi">The resolution in dots per inch for image conversion.</param>
        public static void SanitizeAllToImages(Document document, int dpi = 150)
        {
            // Pages are rasterized first, at the given dpi. All remaining sanitization then runs
            // on image-only pages.
            ConvertPagesToImages(document, dpi);
            var options = HiddenDataSanitizationOptions.All();
            // Keeps Sanitize from rasterizing the pages a second time at the options' own
            // ImageDpi.
            options.ConvertPagesToImages = false;            
            var sanitizer = new HiddenDataSanitizer(options);
            sanitizer.Sanitize(document);
        }


        /// <summary>
        /// Sanitizes the specified document according to the configured options.
        /// </summary>
        /// <param name="document">The PDF document to sanitize.</param>
        public void Sanitize(Document document)
        {
            // The order matters. Annotations and redactions are handled, and forms and layers
            // flattened, before pages are rasterized, so the rendered image shows the result of
            // those steps. Resource optimization runs last.
            if (_options.RemoveMetadata)
            {
                RemoveMetadata(document);
            }

            if (_options.RemoveAttachments)
            {
                RemoveAttachments(document);
            }

            // Widget annotations survive this step, so form fields are still present when
            // FlattenForms runs below.
            if (_options.RemoveAnnotations)
            {
                RemoveAnnotations(document);
            }

            if (_options.FlattenLayers)
            {
                FlattenLayers(document);
            }

            if (_options.FlattenForms)
            {
                document.Form.Flatten();
            }

            if (_options.RemoveJavaScriptsAndActions)
            {
                RemoveJavaScriptAndActions(document);
            }

            if (_options.RemoveSearchIndexAndPrivateInfo)
            {
                RemoveSearchIndexAndPrivateInfo(document);
            }

            // Comes after every content step so the image reflects them. The fonts, forms and
            // images it clears are left for OptimizeResources to drop.
            if (_options.ConvertPagesToImages)
            {
                ConvertPagesToImages(document, _options.ImageDpi);
            }

            // Always runs, even when no option is enabled. It drops objects and streams left
            // unreferenced by the earlier removals.
            OptimizationOptions optimizationOptions = new OptimizationOptions() { RemoveUnusedObjects = true, RemoveUnusedStreams = true };
            // The settings are copied field by field onto the optimizer's own compression options
            // rather than replacing that object.
            if (!_options.ConvertPagesToImages && _options.ImageCompressionOptions != null) // Don't compress images, because after converting them to images, we  use default Jpeg compression is better option.
            {
                optimizationOptions.ImageCompressionOptions.CompressImages = _options.ImageCompressionOptions.CompressImages;
                optimizationOptions.ImageCompressionOptions.ResizeImages = _options.ImageCompressionOptions.ResizeImages;
                optimizationOptions.ImageCompressionOptions.Encoding = _options.ImageCompressionOptions.Encoding;
                optimizationOptions.ImageCompressionOptions.ImageQuality = _options.ImageCompressionOptions.ImageQuality;
                optimizationOptions.ImageCompressionOptions.MaxResolution = _options.ImageCompressionOptions.MaxResolution;
                optimizationOptions.ImageCompressionOptions.Version = _options.ImageCompressionOptions.Version;
            }
            document.OptimizeResources(optimizationOptions);
        }

        /// <summary>
        /// Flattens all PDF layers (Optional Content Groups) so that hidden layers keep their visibility
        /// and cannot be switched back on via a layer panel.
        /// </summary>
        private void FlattenLayers(Document document)
        {
            // Every layer on every page is flattened. Pages without layers are passed over.
            foreach (Page page in document.Pages)
            {
                foreach (Layer layer in page.Layers)
                {
                    layer.Flatten(true);
                }
            }
        }

        /// <summary>
        /// Converts each page of the PDF document to an image using resolution set in DPI parameter.
        /// The resulting images replace the original page content to ensure non-selectable, non-searchable content.
        /// </summary>
        /// <param name="document">The PDF document to convert.</param>
        /// <param name="dpi">The resolution in dots per inch for image conversion.</param>
        private static void ConvertPagesToImages(Document document, int dpi)
        {
            // One device at the given dpi is reused for all pages. At 150 dpi an A4 page (8.27 x
            // 11.69 in) renders at about 1240 x 1754 pixels.
            JpegDevice device = new JpegDevice(new Resolution(dpi));
            foreach(Page page in document.Pages) ConvertPagesToImages(page, device);
        }

        /// <summary>
        /// Converts a single PDF page to an image and replaces the page content with the image.
        /// </summary>
        /// <param name="page">The page to convert.</param>
        /// <param name="device">Conversion device</param>
        private static void ConvertPagesToImages(Page page, JpegDevice device)
        {
            // The page is rendered before its content is cleared. In the reverse order the image
            // would show an empty page.
            using (var ms = new MemoryStream())
            {
                device.Process(page, ms);
                // Writing leaves the stream at its end. Rewinding lets the artifact read the image
                // from the start.
                ms.Position = 0;
                page.Contents.Clear();
                // These resource collections may be null on pages that have no such resources.
                if (page.Resources.Forms != null) page.Resources.Forms.Clear();
                if (page.Resources.Images != null) page.Resources.Images.Clear();
                if (page.Resources.Fonts != null) page.Resources.Fonts.hjqy();
                var backgroundArtifact = new BackgroundArtifact { BackgroundImage = ms };
                page.Artifacts.Add(backgroundArtifact);
            }
        }

        /// <summary>
        /// Removes metadata from the PDF document including XMP metadata, document information dictionary, and metadata entries of the document objects.
        /// </summary>
        /// <param name="document">The PDF document from which to remove metadata.</param>
        private void RemoveMetadata(Document document)
        {
            // XMP is replaced with an empty stream, and the information dictionary is emptied.
            document.SetXmpMetadata(Stream.Null);
            document.Info.Clear();

            // Also remove metadata entries from every object of the document
            ITableLayout objectTable = document.hdwj.__na55231e2764044c50b92bd17().GetStyle();
            // Every object in the table is visited. Objects that do not resolve to a dictionary
            // are skipped. Each of the five keys is removed only where it is present.
            foreach (FieldReference reference in objectTable.GetRows())
            {
                IContentStream2 documentObject = objectTable.GetRowOf(reference);
                INamedObjectCollection objectDict = documentObject != null ? documentObject.__nce988007bbac7410c647fb11() : null;
                if (objectDict != null)
                {
                    if (objectDict.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936260461)))
                    {
                        objectDict.__n52de986a549fe12954e02218(ResourceStrings.ezih(936260461));
                    }
                    if (objectDict.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936635182)))
                    {
                        objectDict.__n52de986a549fe12954e02218(ResourceStrings.ezih(936635182));
                    }
                    if (objectDict.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936636013)))
                    {
                        objectDict.__n52de986a549fe12954e02218(ResourceStrings.ezih(936636013));
                    }
                    if (objectDict.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936627466)))
                    {
                        objectDict.__n52de986a549fe12954e02218(ResourceStrings.ezih(936627466));
                    }
                    if (objectDict.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936656657)))
                    {
                        objectDict.__n52de986a549fe12954e02218(ResourceStrings.ezih(936656657));
                    }
                }
            }

            // Remove metadata from document catalog
            document.RemoveMetadata();
        }

        /// <summary>
        /// Removes all attachments (embedded files) from the PDF document.
        /// </summary>
        /// <param name="document">The PDF document from which to remove attachments.</param>
        private void RemoveAttachments(Document document)
        {
            // Deletes every embedded file; there is no per-file filter.
            document.EmbeddedFiles.Delete();
        }

        /// <summary>
        /// Removes all annotations from all pages in the PDF document.
        /// </summary>
        /// <param name="document">The PDF document from which to remove annotations.</param>
        private void RemoveAnnotations(Document document)
        {
            foreach (Page page in document.Pages)
            {
                // The collection is indexed from 1. Walking from Count down keeps the remaining
                // indexes valid as items are deleted.
                for (int i = page.Annotations.Count; i >= 1; i--)
                {
                    Annotation annotation = page.Annotations[i];
                    // Widgets (form fields) are kept so form flattening can still act on them.
                    if (!(annotation is WidgetAnnotation))
                    {
                        // The redaction is applied before the annotation is deleted, so the marked
                        // content is removed and not just the mark.
                        if (annotation is RedactionAnnotation redaction)
                        {
                            redaction.Redact();
                        }
                        page.Annotations.Delete(annotation);
                    }
                }
            }            
        }

        /// <summary>
        /// Removes all JavaScripts and actions from the PDF document.
        /// </summary>
        /// <param name="document">The PDF document from which to remove JavaScripts and actions.</param>
        private void RemoveJavaScriptAndActions(Document document)
        {
            // Remove documentt level JavaScripts
            RemoveDocumentLevelJavaScripts(document);

            // Remove page-level actions
            RemovePageLevelActions(document);

            vfn.fhac(document, true);
        }

        /// <summary>
        /// Removes page-level OnClose, OnOpen actions.
        /// </summary>
        private void RemovePageLevelActions(Document document)
        {
            // Iterate through all pages
            foreach (Page page in document.Pages)
            {
                // Only URI, JavaScript and Launch actions are cleared. Other action types, and
                // empty slots, stay as they are.
                if (HasRemoveableAction(page.Actions.OnClose))
                {
                    page.Actions.OnClose = null;
                }
                if (HasRemoveableAction(page.Actions.OnOpen))
                {
                    page.Actions.OnOpen = null;
                }
            }
        }

        /// <summary>
        /// Removes document-level JavaScript code and document-level actions (BeforeClosing, etc.).
        /// </summary>
        private void RemoveDocumentLevelJavaScripts(Document document)
        {
            //Remove JavaScripts
            foreach (var script in document.JavaScript.Keys)
            {
                document.JavaScript.Remove(script);
            }
            // Cleared whatever its type, unlike the event actions below, which are cleared only
            // for the three listed types.
            document.OpenAction = null;

            // Remove document-level actions like some dirty JavaScripts
            var actions = document.Actions;
            if (HasRemoveableAction(actions.AfterPrinting)) actions.AfterPrinting = null;
            if (HasRemoveableAction(actions.AfterSaving)) actions.AfterSaving = null;
            if (HasRemoveableAction(actions.BeforeClosing)) actions.BeforeClosing = null;
            if (HasRemoveableAction(actions.BeforePrinting)) actions.BeforePrinting = null;
            if (HasRemoveableAction(actions.BeforeSaving)) actions.BeforeSaving = null;
        }

        /// <summary>
        /// Determines whether a PDF action is potentially dangerous (JavaScript, URI, Launch).
        /// </summary>
        /// <param name="action">The PDF action to check.</param>
        /// <returns>True if the action is potentially dangerous; otherwise false.</returns>
        private bool HasRemoveableAction(PdfAction action)
        {
            // A null action matches none of these types, so it returns false.
            if (action is GoToURIAction || action is JavascriptAction || action is LaunchAction) return true; // Remove dangerous actions
            return false;
        }

        /// <summary>
        /// Removes a nested dictionary entry together with the objects referenced by its entries.
        /// </summary>
        /// <param name="dict">The dictionary that holds the nested entry.</param>
        /// <param name="objectTable">The object table of the document.</param>
        private void RemoveReferencedEntries(INamedObjectCollection dict, ITableLayout objectTable)
        {
            // Nothing changes when dict is null, the entry is missing, or its value is not a
            // dictionary. The nested entry itself is removed only after its three referenced
            // entries.
            if (dict == null || !dict.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936944998)))
                return;

            INamedObjectCollection nestedDict = dict[ResourceStrings.ezih(936944998)].__nce988007bbac7410c647fb11();
            if (nestedDict == null)
                return;

            RemoveReferencedEntry(nestedDict, objectTable, ResourceStrings.ezih(936945012));
            RemoveReferencedEntry(nestedDict, objectTable, ResourceStrings.ezih(936944923));
            RemoveReferencedEntry(nestedDict, objectTable, ResourceStrings.ezih(936944939));
            dict.__n52de986a549fe12954e02218(ResourceStrings.ezih(936944998));
        }

        /// <summary>
        /// Removes an entry and the object it references from the document.
        /// </summary>
        /// <param name="dict">The dictionary that holds the entry.</param>
        /// <param name="objectTable">The object table of the document.</param>
        /// <param name="key">The key of the entry.</param>
        private void RemoveReferencedEntry(INamedObjectCollection dict, ITableLayout objectTable, string key)
        {
            if (!dict.__n2df2806579443dbb33beeca3(key))
                return;

            // An entry whose value is not a reference is left in place, because the method returns
            // before the key is removed.
            IBranchNode reference = dict[key].GetSettings();
            if (reference == null)
                return;

            // The referenced object is removed from the table first, then the key that pointed to
            // it.
            objectTable.RemoveCell(reference.GetValues2());
            dict.__n52de986a549fe12954e02218(key);
        }

        /// <summary>
        /// Removes PieceInfo, LastModified and similar entries from the document catalog and the pages.
        /// </summary>
        /// <param name="document">Document to sanitize for search index and private information.</param>
        private void RemoveSearchIndexAndPrivateInfo(Document document)
        {
            // Clean document-level entries
            var documentCatalog = document.hdwj.__na55231e2764044c50b92bd17().__n5aacfbdcad0fe817a5baa4b9();
            // The same key is looked up in the catalog, in each page dictionary and in each form
            // XObject.
            if (documentCatalog.__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936620928)))
            {
                var formsDict = documentCatalog[ResourceStrings.ezih(936620928)].__nce988007bbac7410c647fb11();
                RemoveReferencedEntries(formsDict, documentCatalog.GetStyle());
                ClearPlatformInDictionary(formsDict);
            }

            // Clean all pages
            foreach (Page page in document.Pages)
            {
                // Check for entries directly in page dictionary
                if (page.hijt.__nce988007bbac7410c647fb11().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936620928)))
                {
                    var formsDict = page.hijt.__nce988007bbac7410c647fb11()[ResourceStrings.ezih(936620928)].__nce988007bbac7410c647fb11();
                    RemoveReferencedEntries(formsDict, documentCatalog.GetStyle());
                    ClearPlatformInDictionary(formsDict);
                }
                // Pages without resources have no form XObjects to visit.
                if (page.Resources != null)
                {
                    ClearFormWebPlatformInResources(page.Resources);
                }

            }
        }

        /// <summary>
        /// Cleans the forms of the Resources dictionary.
        /// </summary>
        /// <param name="resources">Resources dictionary to clean.</param>
        private void ClearFormWebPlatformInResources(Resources resources)
        {
            if (resources == null)
                return;
            // One set is shared across the whole recursion. Forms that refer to each other, or to
            // themselves, are then descended into only once.
            HashSet<int> processedForms = new HashSet<int>();
            ProcessFormXObjects(resources, processedForms);
        }

        /// <summary>
        /// Recursivly cleans the forms of the Resources dictionary.
        /// </summary>
        /// <param name="resources">Resources dictionary to clean.</param>
        /// <param name="processedForms">Forms that were already processed.</param>
        private void ProcessFormXObjects(Resources resources, HashSet<int> processedForms)
        {
            if (resources == null || resources.Forms == null)
                return;

            // Process XObjects
            foreach (XForm form in resources.Forms)
            {
                // The dictionary is cleaned for every form met, even repeated ones. Only the
                // descent into its resources is guarded by the set.
                if (form.hlec.__nce988007bbac7410c647fb11().__n2df2806579443dbb33beeca3(ResourceStrings.ezih(936620928)))
                {
                    INamedObjectCollection formDict = form.hlec.__nce988007bbac7410c647fb11()[ResourceStrings.ezih(936620928)].__nce988007bbac7410c647fb11();
                    RemoveReferencedEntries(formDict, form.hldz.hdwj.__na55231e2764044c50b92bd17().GetStyle());
                    ClearPlatformInDictionary(formDict);
                }
                // Recursively process this form's own Resources
                if (processedForms.Add(form.hlec.GetLength()))
                {
                    ProcessFormXObjects(form.GetResources(), processedForms);
                }
            }
        }

        /// <summary>
        /// Removes all entries but one from the dictionary.
        /// </summary>
        /// <param name="dict">Dictionary to clean.</param>
        private void ClearPlatformInDictionary(INamedObjectCollection dict)
        {
            if (dict == null)
                return;
            // Keys are copied first so entries can be removed without changing the collection
            // being enumerated.
            List<string> keys = new List<string>();
            foreach (string key in dict.GetKeys())
            {
                keys.Add(key);
            }

            foreach (string key in keys)
            {
                // Only the one key is kept, compared without regard to case; every other entry is
                // removed.
                if (!key.Equals(ResourceStrings.ezih(936620944), StringComparison.OrdinalIgnoreCase))
                {
                    dict.__n52de986a549fe12954e02218(key);
                }
            }
        }
    }
}
