/*
 * Strips hidden data from a Document according to a HiddenDataSanitizationOptions instance.
 * Sanitize runs each enabled step in a fixed order: metadata, attachments, annotations, layers,
 * forms, actions and resource dictionaries, then optional rasterizing, and it ends every run with
 * OptimizeResources. Rasterizing renders each page to a JPEG in memory and replaces the page's
 * content and resources with that image as a background artifact. Resource cleaning walks the
 * catalog, each page and nested XForms, moves Normal, Rollover and Down appearances out of a
 * Registry entry into a PageTree, and then deletes every resource key except ProcSet.
 * SanitizeAllToImages rasterizes first and then runs the other steps.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Optimization;
using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo.Text;

namespace DraneZo.Security.HiddenDataSanitization
{
    /// <summary>
    /// Provides a set of methods to diferrent pdf sanitization.
    /// </summary>
    public sealed class HiddenDataSanitizer
    {
        /// <summary>
        /// Read by Sanitize to decide which steps run and with which DPI and image compression
        /// settings.
        /// </summary>
        private readonly HiddenDataSanitizationOptions options;

        /// <summary>
        /// Initializes a new instance of the <see cref="HiddenDataSanitizer"/> class.
        /// </summary>
        /// <param name="options">Specifies a set of methods about the type of hidden information need to repair.</param>
        public HiddenDataSanitizer(HiddenDataSanitizationOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// Convert each document page to image and removes any content in additional elements
        /// </summary>
        /// <param name="document">Document to sanitize</param>
        /// <param name="dpi">Image DPI</param>
        public static void SanitizeAllToImages(Document document, int dpi = 150)
        {
            // Pages are rasterized here with the caller's dpi, before the option-driven pass, so
            // the pass below works on image-only pages.
            ConvertPagesToImages(document, dpi);
            var options = HiddenDataSanitizationOptions.All();
            // Starts from the options returned by All() and turns off only page conversion, so
            // Sanitize does not rasterize the pages a second time at ImageDpi.
            options.ConvertPagesToImages = false;

            var sanitizer = new HiddenDataSanitizer(options);
            sanitizer.Sanitize(document);
        }

        /// <summary>
        /// Processes the input document by sanitizing hidden data.
        /// </summary>
        public void Sanitize(Document document)
        {
            if (this.options.RemoveMetadata)
            {
                // Removing Metadata and XMP information
                RemoveMetadata(document);
            }
            if (this.options.RemoveAttachments)
            {
                // Removes any attachments
                RemoveAttachments(document);
            }
            if (this.options.RemoveAnnotations)
            {
                // Removes Annotations
                RemoveAnnotations(document);
            }
            if (this.options.FlattenLayers)
            {
                // Flattens Layers
                FlattenLayers(document);
            }
            if (this.options.FlattenForms)
            {
                // Flattens Forms / AcroForms
                document.Form.Flatten();
            }
            if (this.options.RemoveJavaScriptsAndActions)
            {
                // Removes any actions and scripts
                RemoveJavaScriptsAndActions(document);
            }
            if (this.options.RemoveSearchIndexAndPrivateInfo)
            {
                RemoveSearchIndexAndPrivateInfo(document);
            }
            if (options.ConvertPagesToImages)
            {
                // Runs after the removal steps, so the rendered image shows the page as those
                // steps left it.
                ConvertPagesToImages(document, options.ImageDpi);
            }

            // Unused objects and streams are always removed, which drops objects that the earlier
            // steps left unreferenced.
            OptimizationOptions opt = new OptimizationOptions()
            {
                RemoveUnusedObjects = true,
                RemoveUnusedStreams = true
            };

            // When pages were rasterized, the caller's image compression settings are not copied,
            // and OptimizeResources uses whatever opt already holds.
            if (!options.ConvertPagesToImages)
            {
                if (this.options.ImageCompressionOptions != null)
                {
                    // Each setting is copied one by one into the existing ImageCompressionOptions
                    // of opt rather than replacing that object.
                    opt.ImageCompressionOptions.CompressImages = options.ImageCompressionOptions.CompressImages;
                    opt.ImageCompressionOptions.ResizeImages = options.ImageCompressionOptions.ResizeImages;
                    opt.ImageCompressionOptions.Encoding = options.ImageCompressionOptions.Encoding;
                    opt.ImageCompressionOptions.ImageQuality = options.ImageCompressionOptions.ImageQuality;
                    opt.ImageCompressionOptions.MaxResolution = options.ImageCompressionOptions.MaxResolution;
                    opt.ImageCompressionOptions.Version = options.ImageCompressionOptions.Version;
                }
            }
            document.OptimizeResources(opt);
        }

        private void FlattenLayers(Document doc)
        {
            foreach (var page in doc.Pages)
            {
                foreach (var layer in page.Layers)
                {
                    // Every layer on every page is flattened with the same argument; pages without
                    // layers are passed over by the inner loop.
                    layer.Flatten(true);
                }
            }
        }

        private static void ConvertPagesToImages(Document document, int dpi)
        {
            // One JpegDevice at the given resolution is built per call and reused for every page.
            var processor = new JpegDevice(new Resolution(dpi));
            foreach (var page in document.Pages)
                ConvertPageToImage(page, processor);
        }

        private static void ConvertPageToImage(Page page, JpegDevice processor)
        {
            using var stream = new MemoryStream();
            processor.Process(page, stream);
            // Rewinds the stream that Process just wrote, so the background artifact reads the
            // JPEG from its first byte.
            stream.Position = 0;

            // The content stream and the form, image and font resources are cleared so the page
            // keeps only the rendered image; null collections are skipped.
            page.Contents.Clear();
            if (page.Resources.Forms != null)
            {
                page.Resources.Forms.Clear();
            }

            if (page.Resources.Images != null)
            {
                page.Resources.Images.Clear();
            }

            if (page.Resources.Fonts != null)
            {
                page.Resources.Fonts.Clear();
            }

            var backgroundArtifact = new BackgroundArtifact { BackgroundImage = stream };
            page.Artifacts.Add(backgroundArtifact);
        }

        private void RemoveMetadata(Document doc)
        {
            // remove XMP info
            doc.SetXmpMetadata(Stream.Null);

            // Removes Document Info String
            doc.Info.Clear();

            // remove Metadata Stream 
            var root = doc.coreDocument.GetFile().GetStyle();
            // Each entry of the structure returned by GetStyle that reads as a dictionary loses
            // its Outlines, Metadata, StructTreeRoot, OCProperties and Legal keys; entries that
            // are not dictionaries are skipped.
            foreach (var rootKey in root.GetEntries())
            {
                var entry = root.GetEntry(rootKey);

                var catalogueDict = entry?.AsDictionary();
                if (catalogueDict == null)
                {
                    continue;
                }

                if (catalogueDict.Contains("Outlines"))
                {
                    catalogueDict.Remove("Outlines");
                }

                if (catalogueDict.Contains("Metadata"))
                {
                    catalogueDict.Remove("Metadata");
                }

                if (catalogueDict.Contains("StructTreeRoot"))
                {
                    catalogueDict.Remove("StructTreeRoot");
                }

                if (catalogueDict.Contains("OCProperties"))
                {
                    catalogueDict.Remove("OCProperties");
                }

                if (catalogueDict.Contains("Legal"))
                {
                    catalogueDict.Remove("Legal");
                }
            }

            doc.RemoveMetadata();
        }

        private void RemoveAttachments(Document doc)
        {
            doc.EmbeddedFiles.Delete();
        }

        private void RemoveAnnotations(Document doc)
        {
            foreach (var page in doc.Pages)
            {
                int cnt = page.Annotations.Count;
                // Walks from the last index down to 1, so a deletion does not shift the positions
                // still to be visited.
                for (int i = cnt; i >= 1; i--)
                {
                    Annotation annot = page.Annotations[i];
                    // Widget annotations are kept, so form fields survive this step.
                    if (annot is WidgetAnnotation)
                        continue;
                    // A redaction annotation is applied through Redact before it is deleted.
                    if (annot is RedactionAnnotation)
                    {
                        ((RedactionAnnotation)(annot)).Redact();
                    }
                    page.Annotations.Delete(annot);
                }
            }
        }

        private void RemoveJavaScriptsAndActions(Document doc)
        {
            // Document and page actions are cleared before DocumentScrubber.RemoveJavaScript runs
            // over the document.
            RemoveDocumentActions(doc);
            RemovePageActions(doc);

            DocumentScrubber.RemoveJavaScript(doc, true);
        }

        private void RemovePageActions(Document doc)
        {
            foreach (var page in doc.Pages)
            {
                // Only OnClose and OnOpen are checked on pages, and each is cleared only when
                // IsUnsafeAction returns true for it.
                if (IsUnsafeAction(page.Actions.OnClose))
                {
                    page.Actions.OnClose = null;
                }

                if (IsUnsafeAction(page.Actions.OnOpen))
                {
                    page.Actions.OnOpen = null;
                }
            }
        }

        private void RemoveDocumentActions(Document doc)
        {
            // Removes every document-level JavaScript entry by its key.
            foreach (var key in doc.JavaScript.Keys)
            {
                doc.JavaScript.Remove(key);
            }

            // The open action is cleared whatever its type; the five event actions below are
            // cleared only when IsUnsafeAction returns true for them.
            doc.OpenAction = null;

            var actions = doc.Actions;
            if (IsUnsafeAction(actions.AfterPrinting))
                actions.AfterPrinting = null;
            if (IsUnsafeAction(actions.AfterSaving))
                actions.AfterSaving = null;
            if (IsUnsafeAction(actions.BeforeClosing))
                actions.BeforeClosing = null;
            if (IsUnsafeAction(actions.BeforePrinting))
                actions.BeforePrinting = null;
            if (IsUnsafeAction(actions.BeforeSaving))
                actions.BeforeSaving = null;
        }

        /// <summary>
        /// Returns true for URI, JavaScript and launch actions only; any other action type, and
        /// null, return false and are left in place.
        /// </summary>
        private bool IsUnsafeAction(DraneZo.Annotations.PdfAction action)
        {
            if (action is GoToURIAction)
                return true;
            if (action is JavascriptAction)
                return true;
            if (action is LaunchAction)
                return true;
            return false;
        }

        private void MoveRegistryAppearances(INamedNodeCollection xObjDict, PageTree dict1)
        {
            if (xObjDict == null)
                return;
            // If Registry is present but is not a dictionary, the method returns and leaves that
            // entry alone.
            if (xObjDict.Contains("Registry"))
            {
                var registry = xObjDict["Registry"].AsDictionary();
                if (registry == null)
                {
                    return;
                }
                MoveAppearance(registry, dict1, "Normal");
                MoveAppearance(registry, dict1, "Rollover");
                MoveAppearance(registry, dict1, "Down");
                // The Registry entry is removed only after its three appearance keys have been
                // handled.
                xObjDict.Remove("Registry");
            }
        }

        private void MoveAppearance(INamedNodeCollection dict, PageTree dict1, String key)
        {
            // A missing key, or a value that does not read as an appearance, leaves dict
            // unchanged.
            if (!dict.Contains(key))
                return;
            var st = dict[key].AsAppearance();
            if (st == null)
                return;
            // The appearance content is added to dict1 before the key is removed from dict.
            dict1.Add(st.GetContent());
            dict.Remove(key);
        }

        private void CleanResources(Resources resources)
        {
            // Each top-level call gets a fresh set, so depth values collected for one page do not
            // affect another page.
            var hashSet = new HashSet<int>();
            CleanResources(resources, hashSet);
        }

        private void CleanResources(Resources res, HashSet<int> cacheIds)
        {
            if (res == null || res.Forms == null)
                return;
            foreach (XForm form in res.Forms)
            {
                // A form's own Resources dictionary gets the same treatment as the catalog and
                // page dictionaries.
                if (form.formNode.AsDictionary().Contains("Resources"))
                {
                    var dict1 = form.formNode.AsDictionary()["Resources"].AsDictionary();
                    MoveRegistryAppearances(dict1, form.ownerDocument.coreDocument.GetFile().GetStyle());
                    RemoveResourceEntries(dict1);
                }
                // The set holds the GetDepth() values already expanded; a form is descended into
                // only when its value is new, so a repeated value ends the recursion there.
                if (cacheIds.Add(form.formNode.GetDepth()))
                    CleanResources(form.GetResources(), cacheIds);
            }
        }

        private void RemoveResourceEntries(INamedNodeCollection dict)
        {
            if (dict == null)
                return;
            // Keys are copied into a list first, so removing entries does not change the
            // collection being enumerated.
            var names = new List<string>();
            foreach (var name in dict.Keys())
            {
                names.Add(name);
            }

            foreach (var name in names)
            {
                // Every key except ProcSet (case-insensitive) is removed; for example, keys Font,
                // XObject and procset leave only procset.
                if (!name.Equals("ProcSet", StringComparison.OrdinalIgnoreCase))
                {
                    dict.Remove(name);
                }
            }
        }

        private void RemoveSearchIndexAndPrivateInfo(Document doc)
        {
            var catalog = doc.coreDocument.GetFile().GetCatalog();
            // The catalog's Resources dictionary is cleaned first, with registry appearances moved
            // to catalog.GetStyle().
            if (catalog.Contains("Resources"))
            {
                var catl_res = catalog["Resources"].AsDictionary();
                MoveRegistryAppearances(catl_res, catalog.GetStyle());
                RemoveResourceEntries(catl_res);
            }

            foreach (var page in doc.Pages)
            {
                // Each page's raw Resources dictionary is cleaned, and then CleanResources
                // descends into the XForms reached through page.Resources.
                if (page.pageNode.AsDictionary().Contains("Resources"))
                {
                    var page_res = page.pageNode.AsDictionary()["Resources"].AsDictionary();
                    MoveRegistryAppearances(page_res, catalog.GetStyle());
                    RemoveResourceEntries(page_res);
                }

                if (page.Resources != null)
                    CleanResources(page.Resources);
            }
        }
    }
}
