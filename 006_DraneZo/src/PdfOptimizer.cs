/*
 * Applies the optimization passes selected in OptimizationOptions to one document, in a fixed
 * order, between DraneZo.Document.hdrm and hdrn. The hdrn call runs in a finally block, so it
 * still happens when a pass throws. Pages are walked by index from 1 to Pages.Count. The returned
 * dictionary maps keys from the duplicate-stream pass to the GetDepth of their resolved node. Keys
 * from the unused-object pass that have no resolved node map to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class PdfOptimizer
{
    private DraneZo.Document document;

    public PdfOptimizer(DraneZo.Document dc)
    {
        document = dc;
    }

    /// <summary>
    /// Recurses through nested forms. The processed map, keyed by each form's GetDepth value, lets
    /// each form's resources be walked once, even when forms are shared or refer to each other. The
    /// key removal runs before the check, so it also runs on forms seen earlier.
    /// </summary>
    private void StripPrivateInfo(DraneZo.Resources res, Dictionary<int, int> processed)
    {
        foreach (DraneZo.XForm xobject in res.Forms)
        {
            xobject.hkxn.__n60ce7a6f460d0f6727ed136b().Remove(StringTable5.Lookup(-845035733));

            if (processed.ContainsKey(xobject.hkxn.GetDepth()))
                continue;
            processed[xobject.hkxn.GetDepth()] = 1;

            StripPrivateInfo(xobject.Resources, processed);
        }
    }
    internal Dictionary<int, int> Optimize(DraneZo.Optimization.OptimizationOptions options)
    {
        ResourceMap<int, IFlowNode> aAIDs = null;
        Dictionary<int, int> linkMapping = new Dictionary<int, int>();
        Dictionary<int, int> objectIdentifiers = null;
        Dictionary<int, int> resultIDs = new Dictionary<int, int>();

        DraneZo.Document.hdrm();
        try
        {
            if (options.RemovePrivateInfo)
            {
                // One visited map covers all pages, so a form shared between pages is descended
                // into only once.
                Dictionary<int, int> AGs = new Dictionary<int, int>();
                foreach (DraneZo.Page page in document.Pages)
                {
                    page.hidf.__n60ce7a6f460d0f6727ed136b().Remove(StringTable5.Lookup(-845035733));
                    StripPrivateInfo(page.Resources, AGs);
                }
            }

            if (options.UnembedFonts)
            {
                DocumentLocator.gsun(document).__nfd0e8b8ee4180d9cd03a8281();
            }
            if (options.SubsetFonts)
            {
                DocumentLocator.gsug(document).__n59ff42be8c974837a62e1085(DraneZo.FontSubsetStrategy.SubsetEmbeddedFontsOnly);
            }

            if (options.ImageCompressionOptions.CompressImages)
            {
                // ImageCompressor is used only when Version is not Standard, no resizing is
                // requested and Encoding is Unchanged; for example, Version Standard or
                // ResizeImages true always takes the ImageOptimizer path.
                if (options.ImageCompressionOptions.Version != DraneZo.Optimization.ImageCompressionVersion.Standard
                    && options.ImageCompressionOptions.ResizeImages == false && options.ImageCompressionOptions.Encoding == DraneZo.Optimization.ImageEncoding.Unchanged)
                {
                    ImageCompressor compressor = new ImageCompressor();
                    compressor.bxgv(options.ImageCompressionOptions.ImageQuality);
                    compressor.bxgy(options.ImageCompressionOptions.Version == DraneZo.Optimization.ImageCompressionVersion.Mixed);
                    compressor.bxhh(document);

                }
                else
                {
                    ImageOptimizer imageOptimizer = new ImageOptimizer();
                    imageOptimizer.Downscale = options.ImageCompressionOptions.ResizeImages;
                    imageOptimizer.Quality = options.ImageCompressionOptions.ImageQuality;
                    imageOptimizer.MaxDimension = options.MaxResoultion;
                    imageOptimizer.Encoding = options.ImageCompressionOptions.Encoding;
                    imageOptimizer.OptimizeDocument(document);
                    int cachedImages = imageOptimizer.GetImageCache().Count;
                }
                // Writes back into the caller's options object, so compressing images also turns
                // on the unused-stream and unused-object passes below.
                options.RemoveUnusedObjects = true;
                options.RemoveUnusedStreams = true;
            }

            if (options.RemoveUnusedStreams)
            {
                var points = document.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
                INamedNodeCollection resources = null;
                if (points.Contains(StringTable5.Lookup(-845047438)))
                {
                    resources = points[StringTable5.Lookup(-845047438)].__n60ce7a6f460d0f6727ed136b();
                }

                // Runs two full passes: every page runs higf with resultIDs and resources before
                // any page runs high with the same resultIDs. FreeMemory is called on the page and
                // on the page collection after each page.
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    // Pages is indexed from 1, hence i + 1.
                    DraneZo.Page cureent = document.Pages[i + 1];
                    if (cureent != null)
                    {
                        cureent.higf(resultIDs, resources);
                        cureent.FreeMemory();
                        document.Pages.FreeMemory();
                    }
                }
                document.FreeMemory();

                for (int i = 0; i < document.Pages.Count; i++)
                {
                    DraneZo.Page cureent = document.Pages[i + 1];
                    if (cureent != null)
                    {
                        cureent.high(resultIDs);
                        cureent.FreeMemory();
                        document.Pages.FreeMemory();
                    }
                }
            }

            if (options.LinkDuplicateStreams)
            {
                var deduplicator = new RuleDeduplicator();
                // The deduplicator's strict flag comes from AllowReusePageContent, and its
                // resolved map is kept in aAIDs to build the result.
                deduplicator.SetStrict(options.AllowReusePageContent);
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    DraneZo.Page cureent = document.Pages[i + 1];
                    if (cureent != null)
                    {
                        deduplicator.Visit(cureent.hidf);
                        document.Pages.FreeMemory();
                        cureent.FreeMemory();
                    }
                }
                aAIDs = deduplicator.GetResolved();
            }

            if (options.CompressAllContentStreams)
            {
                new DocumentPatcher().ProcessDocument(document);
            }

            if (options.RemoveUnusedObjects)
            {
                AcroFormUpdater updater = new AcroFormUpdater();
                updater.fjrc(document);
                objectIdentifiers = updater.fjrd();
            }

            if (options.CompressObjects)
            {
                // Flattening runs only when __nfa90e0df9e4a51bf3e815732() returns at least 1.5.
                if (document.coreDocument.__nfa90e0df9e4a51bf3e815732() >= 1.5)
                {
                    FieldFlattener flattener = new FieldFlattener(document.coreDocument, 100);
                    flattener.Flatten();
                }
            }

            if (aAIDs != null)
            {
                foreach (int key in aAIDs.Keys)
                {
                    IFlowNode ag = aAIDs[key];
                    linkMapping[key] = ag.GetDepth();
                }
            }
            if (objectIdentifiers != null)
            {
                foreach (int key in objectIdentifiers.Keys)
                {

                    // Keys found only by the unused-object pass map to 0; when no deduplication
                    // ran, every one of them does. Keys already resolved in the loop above keep
                    // their depth.
                    if (aAIDs == null || aAIDs[key] == null)
                        linkMapping[key] = 0;
                }
            }
        }
        finally
        {
            DraneZo.Document.hdrn();
        }

        return linkMapping;
    }
}
