/*
 * Builds and caches inspection packages for a presentation, one per requested kind. Inspectors for
 * hidden slides and comments are created lazily and shared by every package built until Release
 * runs them. Release then drops both the package cache and the inspectors, so the next request
 * starts from new inspectors. Only All, Comments and HiddenSlides are accepted, and any other kind
 * throws.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Document;

internal sealed class PresentationInspectionCache
{
    private readonly PresentationDocument document;

    private readonly Dictionary<PresentationKind, PresentationInspectionPackage> packages;

    /// <summary>
    /// Null until first needed and again after Reset; keyed by HiddenSlides and Comments, never by
    /// All.
    /// </summary>
    private Dictionary<PresentationKind, MetadataNodeBase> inspectors;

    public PresentationInspectionCache(PresentationDocument presentation)
    {
        document = presentation;
        packages = new Dictionary<PresentationKind, PresentationInspectionPackage>();
    }

    public PresentationInspectionPackage GetPackage(PresentationKind targetFormat)
    {
        // A package is built once per kind, and later calls return the cached instance until
        // Release clears the cache.
        if (!packages.ContainsKey(targetFormat))
        {
            EnsureInspectors();
            PresentationInspectionPackage presentationInspectionPackage = new PresentationInspectionPackage(this);
            switch (targetFormat)
            {
                case PresentationKind.All:
                    {
                        // All fills one package from both inspectors, so it carries both hidden
                        // slides and comments.
                        foreach (MetadataNodeBase value in inspectors.Values)
                        {
                            FillPackage(presentationInspectionPackage, value);
                        }
                        break;
                    }
                case PresentationKind.Comments:
                case PresentationKind.HiddenSlides:
                    FillPackage(presentationInspectionPackage, inspectors[targetFormat]);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            packages.Add(targetFormat, presentationInspectionPackage);
        }
        return packages[targetFormat];
    }

    public void Release(PresentationKind targetFormat)
    {
        // An earlier Release may have dropped the inspectors, so they are recreated before being
        // executed.
        EnsureInspectors();
        switch (targetFormat)
        {
            case PresentationKind.All:
                {
                    foreach (MetadataNodeBase value in inspectors.Values)
                    {
                        value.Execute();
                    }
                    break;
                }
            case PresentationKind.Comments:
            case PresentationKind.HiddenSlides:
                inspectors[targetFormat].Execute();
                break;
            default:
                throw new InvalidOperationException();
        }
        // Runs only after Execute returns; a rejected kind throws first and leaves the caches
        // untouched.
        Reset();
    }

    private void EnsureInspectors()
    {
        if (inspectors == null)
        {
            inspectors = new Dictionary<PresentationKind, MetadataNodeBase>
                {
                    { PresentationKind.HiddenSlides, new SlideExtractor(document) },
                    { PresentationKind.Comments, new CommentCollector(document) }
                };
        }
    }

    private void FillPackage(PresentationInspectionPackage package, MetadataNodeBase inspector)
    {
        // Type tests pick which package setter receives the inspector's results.
        if (inspector is SlideExtractor slideExtractor)
        {
            package.SetHiddenSlides(slideExtractor.GetPresentationSlides());
        }
        if (inspector is CommentCollector commentCollector)
        {
            package.SetComments(commentCollector.GetComments());
        }
    }

    private void Reset()
    {
        packages.Clear();
        inspectors = null;
    }
}
