/// <summary>
/// Runs the optimisation passes chosen in the options over one document, in a fixed order, inside a
/// Begin/EndOperation pair. The passes strip a key from pages and forms, unembed or subset fonts,
/// and compress images. They also drop unused streams, link duplicate streams, process annotations,
/// prune unused objects and compress objects. The result maps affected object numbers to their
/// replacement. A linked duplicate maps to the object number it now shares, and a pruned object
/// maps to 0.
/// </summary>
internal sealed class DocumentOptimizer {
    private DraneZo.Document document;
    public DocumentOptimizer(DraneZo.Document document) {
        this.document = document;
    }
    /// <summary>
    /// Removes one key from each form's dictionary and then recurses into that form's own
    /// resources. The visited map, keyed by object number, makes a form shared by several pages, or
    /// one that refers back to itself, have its resources walked only once.
    /// </summary>
    private void RemovePrivateInfo(DraneZo.Resources resources, System.Collections.Generic.Dictionary<int, int> visited) {
        foreach (DraneZo.XForm form in resources.Forms) {
            form.EngineObject.ToDictionary().RemoveChild(StringDecoder2.GetString(1580232102));
            if (visited.ContainsKey(form.EngineObject.GetObjectNumber())) {
                continue;
            }
            visited[form.EngineObject.GetObjectNumber()] = 1;
            RemovePrivateInfo(form.GetResources(), visited);
        }
    }
    internal System.Collections.Generic.Dictionary<int, int> Optimize(DraneZo.Optimization.OptimizationOptions options) {
        DefaultValueDictionary<int, IChannelState> resolved;
        System.Collections.Generic.Dictionary<int, int> replacements, pruned, usedStreams;
        // Every path out, including exceptions, reaches the matching EndOperation in the finally
        // block.
        DraneZo.Document.BeginOperation();
        try {
            replacements = new System.Collections.Generic.Dictionary<int, int>();
            usedStreams = new System.Collections.Generic.Dictionary<int, int>();
            pruned = null;
            resolved = null;
            if (options.RemovePrivateInfo) {
                System.Collections.Generic.Dictionary<int, int> visited = new System.Collections.Generic.Dictionary<int, int>();
                foreach (DraneZo.Page page in document.Pages) {
                    page.EngineObject.ToDictionary().RemoveChild(StringDecoder2.GetString(1580232102));
                    RemovePrivateInfo(page.Resources, visited);
                }
            }
            if (options.UnembedFonts) {
                DocumentAccess.CreateAnnotationAdapter(document).UnembedFonts();
            }
            if (options.SubsetFonts) {
                DocumentAccess.CreateTextAdapter(document).SubsetFonts(DraneZo.FontSubsetStrategy.SubsetEmbeddedFontsOnly);
            }
            if (options.ImageCompressionOptions.CompressImages) {
                // The lighter ImageOptimizer is chosen only for a non-standard version with no
                // resizing and unchanged encoding. Any other combination goes through
                // PageImageOptimizer.
                if (options.ImageCompressionOptions.Version != DraneZo.Optimization.ImageCompressionVersion.Standard && !options.ImageCompressionOptions.ResizeImages && options.ImageCompressionOptions.Encoding == DraneZo.Optimization.ImageEncoding.Unchanged) {
                    ImageOptimizer imageOptimizer = new ImageOptimizer();
                    imageOptimizer.SetJpegQuality(options.ImageCompressionOptions.ImageQuality);
                    imageOptimizer.SetCompressImages(options.ImageCompressionOptions.Version == DraneZo.Optimization.ImageCompressionVersion.Mixed);
                    imageOptimizer.ProcessDocument(document);
                } else {
                    PageImageOptimizer pageImageOptimizer = new PageImageOptimizer();
                    pageImageOptimizer.SetDownsampleImages(options.ImageCompressionOptions.ResizeImages);
                    pageImageOptimizer.SetQuality(options.ImageCompressionOptions.ImageQuality);
                    pageImageOptimizer.SetMaxDimension(options.MaxResoultion);
                    pageImageOptimizer.SetEncoding(options.ImageCompressionOptions.Encoding);
                    pageImageOptimizer.OptimizeDocument(document);
                }
                // Image compression forces the unused-stream and unused-object passes below to
                // run.
                options.RemoveUnusedObjects = true;
                options.RemoveUnusedStreams = true;
            }
            if (options.RemoveUnusedStreams) {
                // The page usage pass receives the dictionary under one root key, or null when the
                // root lacks that key.
                INamedValueMap root = document.rawDocument.GetRoot().ToDictionary();
                INamedValueMap entry = null;
                if (root.ContainsKey(StringDecoder2.GetString(1580206073))) {
                    entry = root[StringDecoder2.GetString(1580206073)].ToDictionary();
                }
                // Pages are indexed from 1. All stream usage is gathered over every page before
                // the second loop releases anything, so a stream used only by a later page is
                // already recorded.
                for (int pageIndex = 0; pageIndex < document.Pages.Count; pageIndex++) {
                    DraneZo.Page page = document.Pages[pageIndex + 1];
                    if (page != null) {
                        page.CollectStreamUsage(usedStreams, entry);
                        page.FreeMemory();
                        document.Pages.FreeMemory();
                    }
                }
                document.FreeMemory();
                for (int pageIndex = 0; pageIndex < document.Pages.Count; pageIndex++) {
                    DraneZo.Page page = document.Pages[pageIndex + 1];
                    if (page != null) {
                        page.ReleaseUnusedStreams(usedStreams);
                        page.FreeMemory();
                        document.Pages.FreeMemory();
                    }
                }
            }
            if (options.LinkDuplicateStreams) {
                NodeResolver3 resolver = new NodeResolver3();
                resolver.SetExpandNested(options.AllowReusePageContent);
                for (int pageIndex = 0; pageIndex < document.Pages.Count; pageIndex++) {
                    DraneZo.Page page = document.Pages[pageIndex + 1];
                    if (page != null) {
                        resolver.Visit(page.EngineObject);
                        document.Pages.FreeMemory();
                        page.FreeMemory();
                    }
                }
                // The resolver's map of object id to state drives the replacement numbers built
                // below.
                resolved = resolver.GetResolvedById();
            }
            if (options.CompressAllContentStreams) {
                new DocumentAnnotationWalker().ProcessAnnotations(document);
            }
            if (options.RemoveUnusedObjects) {
                ObjectPruner pruner = new ObjectPruner();
                pruner.Prune(document);
                pruned = pruner.GetPrunedObjects();
            }
            // Object compression runs only for document version 1.5 or later, the level that
            // introduced object streams.
            if (options.CompressObjects && document.rawDocument.GetVersion() >= 1.5) {
                PageSelector selector = new PageSelector(document.rawDocument, 100);
                selector.ProcessPages();
            }
            if (resolved != null) {
                foreach (int id in resolved.Keys) {
                    IChannelState state = resolved[id];
                    replacements[id] = state.GetObjectNumber();
                }
            }
            // A pruned id gets 0 unless the resolver holds a non-null state for it. For example,
            // resolved {7: object 3} and pruned {7, 9} yield {7: 3, 9: 0}.
            if (pruned != null) {
                foreach (int id in pruned.Keys) {
                    if (resolved == null || resolved[id] == null) {
                        replacements[id] = 0;
                    }
                }
            }
            return replacements;
        } finally {
            DraneZo.Document.EndOperation();
        }
    }
}
