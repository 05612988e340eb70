/*
 * Strips hidden or active content from a Document, following the HiddenDataSanitizationOptions
 * given at construction. Sanitize is the main entry point: it runs each enabled step in a fixed
 * order (metadata, attachments, annotations, layers, form flattening, scripts and actions, then
 * the dictionary cleanup under the catalog, pages and form resources, and finally optional page
 * rasterizing). It always finishes with OptimizeResources. SanitizeAllToImages is a static
 * shortcut that rasterizes first and then applies the full preset. The document is changed in
 * place and nothing is returned.
 */
namespace DraneZo.Security.HiddenDataSanitization
{
    public sealed class HiddenDataSanitizer
    {
        /// <summary>
        /// Read by Sanitize on every call; the constructor stores it without a null check, so a
        /// null options object fails with a NullReferenceException at the first flag read.
        /// </summary>
        private readonly HiddenDataSanitizationOptions options;

        public HiddenDataSanitizer(HiddenDataSanitizationOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// Page content is replaced by JPEG backgrounds first. The full preset then runs with
        /// rasterizing turned off, so pages are not rendered a second time. Because the preset's
        /// ImageCompressionOptions is null, the optimizer's compression settings stay untouched.
        /// </summary>
        public static void SanitizeAllToImages(Document document, int dpi = 150)
        {
            ConvertPagesToImages(document, dpi);
            HiddenDataSanitizationOptions options = HiddenDataSanitizationOptions.All();
            options.ConvertPagesToImages = false;
            HiddenDataSanitizer sanitizer = new HiddenDataSanitizer(options);
            sanitizer.Sanitize(document);
        }

        /// <summary>
        /// Each flag is checked independently, so any combination is allowed. Order still matters:
        /// annotations are removed before Form.Flatten, so the kept widgets are still present, and
        /// rasterizing runs last, after the dictionary cleanup, replacing the page contents.
        /// </summary>
        public void Sanitize(Document document)
        {
            if (options.RemoveMetadata)
            {
                RemoveMetadata(document);
            }

            if (options.RemoveAttachments)
            {
                RemoveAttachments(document);
            }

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

            // ImageDpi feeds the Resolution of the single JPEG device; with the default of 150,
            // every page is rendered at 150 dpi.
            if (options.ConvertPagesToImages)
            {
                ConvertPagesToImages(document, options.ImageDpi);
            }

            // Runs on every call regardless of flags, so objects and streams no longer referenced
            // after the earlier steps can be dropped.
            DraneZo.Optimization.OptimizationOptions optimizationOptions = new DraneZo.Optimization.OptimizationOptions
            {
                RemoveUnusedObjects = true,
                RemoveUnusedStreams = true
            };

            // Settings are copied field by field into the optimizer's existing
            // ImageCompressionOptions instance rather than replacing it. The copy is skipped when
            // pages were rasterized or no settings were given.
            if (!options.ConvertPagesToImages && (options.ImageCompressionOptions != null))
            {
                optimizationOptions.ImageCompressionOptions.CompressImages = options.ImageCompressionOptions.CompressImages;
                optimizationOptions.ImageCompressionOptions.ResizeImages = options.ImageCompressionOptions.ResizeImages;
                optimizationOptions.ImageCompressionOptions.Encoding = options.ImageCompressionOptions.Encoding;
                optimizationOptions.ImageCompressionOptions.ImageQuality = options.ImageCompressionOptions.ImageQuality;
                optimizationOptions.ImageCompressionOptions.MaxResolution = options.ImageCompressionOptions.MaxResolution;
                optimizationOptions.ImageCompressionOptions.Version = options.ImageCompressionOptions.Version;
            }

            document.OptimizeResources(optimizationOptions);
        }

        /// <summary>
        /// Walks every page's layers and flattens each one in place with the argument true.
        /// </summary>
        private void FlattenLayers(Document document)
        {
            foreach (Page page in document.Pages)
            {
                foreach (Layer layer in page.Layers)
                {
                    layer.Flatten(true);
                }
            }
        }

        /// <summary>
        /// One JpegDevice at the given dpi is created and reused for all pages.
        /// </summary>
        private static void ConvertPagesToImages(Document document, int dpi)
        {
            DraneZo.Devices.JpegDevice jpegDevice = new DraneZo.Devices.JpegDevice(new DraneZo.Devices.Resolution(dpi));
            foreach (Page page in document.Pages)
            {
                ConvertPageToImage(page, jpegDevice);
            }
        }

        /// <summary>
        /// The page is rendered into memory before its contents and resources are cleared, because
        /// the device reads the page as it currently is. The JPEG then becomes a
        /// BackgroundArtifact, so the page keeps its look while its former contents, forms and
        /// images are removed.
        /// </summary>
        private static void ConvertPageToImage(Page page, DraneZo.Devices.JpegDevice device)
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                device.Process(page, memoryStream);
                // Rewinds after rendering so the artifact reads the image from its first byte
                // rather than from the end of the stream.
                memoryStream.Position = 0;
                page.Contents.Clear();
                // Forms and Images may be null on a page without those resources, hence the checks
                // before clearing.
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
                    page.Resources.Fonts.hjyx();
                }

                BackgroundArtifact backgroundArtifact = new BackgroundArtifact
                {
                    BackgroundImage = memoryStream
                };
                // The artifact is added while the stream is still open inside the using block.
                page.Artifacts.Add(backgroundArtifact);
            }
        }

        /// <summary>
        /// Clears metadata on several levels. XMP is set to an empty stream, the Info dictionary is
        /// emptied, and five fixed keys are removed from each dictionary-backed IDrawingContext
        /// reached through the builder's cursor. document.RemoveMetadata runs last.
        /// </summary>
        private void RemoveMetadata(Document document)
        {
            document.SetXmpMetadata(System.IO.Stream.Null);
            document.Info.Clear();
            IContentBuilder builder = document.hefz.__n8e1b888db38999458ca359e9().GetParent();
            foreach (ContentSpan metadataKey in builder.GetCursor())
            {
                // Entries that are not an IDrawingContext, or whose collection is not an
                // IObjectDictionary, are skipped rather than treated as errors.
                if (!(builder.__n3ccde6ac8e9b6c23565e5289(metadataKey) is IDrawingContext stream))
                {
                    continue;
                }

                if (!(stream.GetCollection() is IObjectDictionary dictionary))
                {
                    continue;
                }

                // Each key is checked before removal, so a dictionary lacking some of the five
                // keys is handled key by key.
                if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500233627)))
                {
                    dictionary.__n47466e3625224cb0ceb58ba5(StringTable2.GetString2(-1500233627));
                }

                if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499761221)))
                {
                    dictionary.__n47466e3625224cb0ceb58ba5(StringTable2.GetString2(-1499761221));
                }

                if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499761926)))
                {
                    dictionary.__n47466e3625224cb0ceb58ba5(StringTable2.GetString2(-1499761926));
                }

                if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499769881)))
                {
                    dictionary.__n47466e3625224cb0ceb58ba5(StringTable2.GetString2(-1499769881));
                }

                if (dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499676723)))
                {
                    dictionary.__n47466e3625224cb0ceb58ba5(StringTable2.GetString2(-1499676723));
                }
            }

            document.RemoveMetadata();
        }

        /// <summary>
        /// Deletes the whole embedded file collection in one call.
        /// </summary>
        private void RemoveAttachments(Document document)
        {
            document.EmbeddedFiles.Delete();
        }

        /// <summary>
        /// The collection is 1-based and deleting shifts later items, so each page is walked from
        /// the last index down to 1. For example, with 3 annotations the loop reads 3, 2, 1, and
        /// deleting index 3 leaves 1 and 2 where they were.
        /// </summary>
        private void RemoveAnnotations(Document document)
        {
            foreach (Page page in document.Pages)
            {
                for (int i = page.Annotations.Count; i >= 1; i--)
                {
                    DraneZo.Annotations.Annotation annotation = page.Annotations[i];
                    switch (annotation)
                    {
                        case DraneZo.Annotations.WidgetAnnotation _:
                            // Keep widgets so Form.Flatten() can extract their appearance
                            break;
                        // The redaction is applied with Redact before the annotation itself is
                        // deleted.
                        case DraneZo.Annotations.RedactionAnnotation redactionAnnotation:
                            redactionAnnotation.Redact();
                            page.Annotations.Delete(annotation);
                            break;
                        default:
                            page.Annotations.Delete(annotation);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Document-level actions go first, then page open and close actions; ScriptRemover.fshv is
        /// then called with true.
        /// </summary>
        private void RemoveJavaScriptsAndActions(Document document)
        {
            RemoveDocumentActions(document);
            RemovePageActions(document);
            ScriptRemover.fshv(document, true);
        }

        /// <summary>
        /// Only OnOpen and OnClose are checked, and only actions that IsUnsafeAction flags are
        /// cleared; other action types stay.
        /// </summary>
        private void RemovePageActions(Document document)
        {
            foreach (Page page in document.Pages)
            {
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

        /// <summary>
        /// Every named JavaScript entry is removed and OpenAction is cleared unconditionally. The
        /// five document trigger actions are cleared only when IsUnsafeAction matches them.
        /// </summary>
        private void RemoveDocumentActions(Document document)
        {
            foreach (string key in document.JavaScript.Keys)
            {
                document.JavaScript.Remove(key);
            }

            document.OpenAction = null;
            DraneZo.Annotations.DocumentActionCollection actions = document.Actions;
            if (IsUnsafeAction(actions.AfterPrinting))
            {
                actions.AfterPrinting = null;
            }

            if (IsUnsafeAction(actions.AfterSaving))
            {
                actions.AfterSaving = null;
            }

            if (IsUnsafeAction(actions.BeforeClosing))
            {
                actions.BeforeClosing = null;
            }

            if (IsUnsafeAction(actions.BeforePrinting))
            {
                actions.BeforePrinting = null;
            }

            if (IsUnsafeAction(actions.BeforeSaving))
            {
                actions.BeforeSaving = null;
            }
        }

        /// <summary>
        /// URI, JavaScript and Launch actions count as unsafe. A null action falls to the discard
        /// arm and returns false, so missing triggers are not written.
        /// </summary>
        private bool IsUnsafeAction(DraneZo.Annotations.PdfAction action)
        {
            return action switch
            {
                DraneZo.Annotations.GoToURIAction => true,
                DraneZo.Annotations.JavascriptAction => true,
                DraneZo.Annotations.LaunchAction => true,
                _ => false,
            };
        }

        /// <summary>
        /// Looks up one fixed key. Only if its value is a dictionary are three fixed sub-entries
        /// removed through RemoveEntry, followed by the key itself. A null dictionary, a missing
        /// key or a non-dictionary value returns with nothing changed.
        /// </summary>
        private void RemoveReferencedEntries(IObjectDictionary dictionary, IContentBuilder builder)
        {
            if (dictionary == null || !dictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500505064)))
            {
                return;
            }

            if (!(dictionary[StringTable2.GetString2(-1500505064)].GetCollection() is IObjectDictionary entries))
            {
                return;
            }

            RemoveEntry(entries, builder, StringTable2.GetString2(-1500505078));
            RemoveEntry(entries, builder, StringTable2.GetString2(-1500505027));
            RemoveEntry(entries, builder, StringTable2.GetString2(-1500505043));
            dictionary.__n47466e3625224cb0ceb58ba5(StringTable2.GetString2(-1500505064));
        }

        private void RemoveEntry(IObjectDictionary dictionary, IContentBuilder builder, string key)
        {
            if (!dictionary.__n3b2ca6e350c2d64c9ff84e18(key))
            {
                return;
            }

            // An entry whose attributes are not an IStyleSource2 stays in the dictionary, since
            // both removals below depend on that source.
            if (!(dictionary[key].GetAttributes() is IStyleSource2 source))
            {
                return;
            }

            // The object identified by the source is removed from the builder first, then the key
            // from the dictionary.
            builder.Remove(source.__ne7fb84e9133ecec74ce0b02c());
            dictionary.__n47466e3625224cb0ceb58ba5(key);
        }

        /// <summary>
        /// Starts the recursive walk over one page's resources with an empty visited set.
        /// </summary>
        private void CleanResources(Resources resources)
        {
            System.Collections.Generic.HashSet<int> hashSet = new System.Collections.Generic.HashSet<int>();
            CleanResources(resources, hashSet);
        }

        /// <summary>
        /// Each form's dictionary entry is cleaned every time the form is met, but its nested
        /// resources are walked only when the id from hlmf is added to visited for the first time.
        /// If form A's resources list A again, Add returns false and the recursion stops instead of
        /// looping.
        /// </summary>
        private void CleanResources(Resources resources, System.Collections.Generic.HashSet<int> visited)
        {
            if (resources == null || resources.Forms == null)
            {
                return;
            }

            foreach (XForm item in resources.Forms)
            {
                if (item.hlmf.GetCollection().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499779567)))
                {
                    IObjectDictionary dictionary = item.hlmf.GetCollection()[StringTable2.GetString2(-1499779567)].GetCollection();
                    RemoveReferencedEntries(dictionary, item.hlmc.hefz.__n8e1b888db38999458ca359e9().GetParent());
                    StripDictionary(dictionary);
                }

                if (visited.Add(item.hlmf.__n85730747a7151fb6688fb2b2()))
                {
                    CleanResources(item.GetResources(), visited);
                }
            }
        }

        /// <summary>
        /// Keys are copied to a list first, so removing them does not change the collection being
        /// enumerated. Every key except one, matched ignoring case, is then removed.
        /// </summary>
        private void StripDictionary(IObjectDictionary dictionary)
        {
            if (dictionary == null)
            {
                return;
            }

            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            foreach (string item in dictionary.__nc660705f6757e7b72dc9d102())
            {
                list.Add(item);
            }

            foreach (string item2 in list)
            {
                if (!item2.Equals(StringTable2.GetString2(-1499779583), System.StringComparison.OrdinalIgnoreCase))
                {
                    dictionary.__n47466e3625224cb0ceb58ba5(item2);
                }
            }
        }

        /// <summary>
        /// The same fixed key is cleaned at three levels: the catalog, each page dictionary, and
        /// each form reached through page resources. Page entries use the catalog's parent as the
        /// builder, while forms use their own.
        /// </summary>
        private void RemoveSearchIndexAndPrivateInfo(Document document)
        {
            IObjectDictionary catalog = document.hefz.__n8e1b888db38999458ca359e9().__nd3034eaba9220d44b0bfc0cc();
            if (catalog.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499779567)))
            {
                IObjectDictionary catalogEntries = catalog[StringTable2.GetString2(-1499779567)].GetCollection();
                RemoveReferencedEntries(catalogEntries, catalog.GetParent());
                StripDictionary(catalogEntries);
            }

            foreach (Page page in document.Pages)
            {
                if (page.hirr.GetCollection().__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1499779567)))
                {
                    IObjectDictionary pageEntries = page.hirr.GetCollection()[StringTable2.GetString2(-1499779567)].GetCollection();
                    RemoveReferencedEntries(pageEntries, catalog.GetParent());
                    StripDictionary(pageEntries);
                }

                // Pages without resources skip the form walk.
                if (page.Resources != null)
                {
                    CleanResources(page.Resources);
                }
            }
        }
    }
}
