/*
 * Gathers one page's content into four lists and leaves out anything ContentDeleter reports as
 * deleted on that page. Collect may run only once per instance. It first builds a TableExtractor
 * for each deleted area, then keeps the annotations, paragraphs and graphics elements whose
 * rectangle, points or bounds are not deleted. The results stay in the instance, exposed through
 * the internal lists and GetUnits.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal sealed class PageContentCollector : IUnitCollection
{
    /// <summary>
    /// Filled by CollectAnnotations with the annotations that pass the deletion check.
    /// </summary>
    internal readonly List<Annotation2> texts;
    /// <summary>
    /// Filled by CollectParagraphs with the paragraphs whose points are not reported as deleted.
    /// </summary>
    internal readonly List<TextLayoutBase2> images;
    /// <summary>
    /// Holds one extractor per deleted area of the page, in the order GetDeletedAreas yields them.
    /// </summary>
    internal readonly List<TableExtractor> tables;
    private readonly List<CellItem> items;
    private readonly AnnotationSource annotationSource;
    private readonly GraphicsElementSource graphicsSource;
    private readonly ParagraphExtractor paragraphExtractor;
    private readonly ContentDeleter deleter;
    /// <summary>
    /// Set only after all four steps return, so an exception in any of them leaves it false.
    /// </summary>
    private bool collected;

#region Methods
    public PageContentCollector(AnnotationSource pPageAnnotations, GraphicsElementSource pPageGraphicsElements, ParagraphExtractor pPageArtifactsManager, ContentDeleter pDeleter)
    {
        texts = new List<Annotation2>();
        images = new List<TextLayoutBase2>();
        items = new List<CellItem>();
        annotationSource = pPageAnnotations;
        graphicsSource = pPageGraphicsElements;
        paragraphExtractor = pPageArtifactsManager;
        deleter = pDeleter;
        tables = new List<TableExtractor>();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public List<CellItem> GetUnits()
    {
        // Returns the live list, not a copy; it stays empty until Collect has run.
        return items;
    }

    public void Collect(Page aPage)
    {
        // A second call throws, so the lists are never filled twice by Collect.
        if (collected == true)
        {
            throw new InvalidOperationException(StringTable5.Lookup(-844172889));
        }

        CollectTables(aPage);
        CollectAnnotations(aPage);
        CollectParagraphs(aPage);
        CollectItems(aPage);
        collected = true;
    }

    private void CollectTables(Page aPage)
    {
        // Each deleted area reported for this page number becomes a TableExtractor, extracted
        // against the page's parent document rather than the page.
        foreach (ContentDeleter.DeletedArea state in deleter.GetDeletedAreas(aPage.Number))
        {
            TableExtractor form = new TableExtractor();
            form.Extract(state, aPage.ParentDocument);
            tables.Add(form);
        }
    }

    private void CollectItems(Page aPage)
    {
        foreach (CellItem shape in graphicsSource.GetElements(aPage))
        {
            // An element is dropped when the deleter reports its bounds as deleted for this page
            // number; all other elements are kept in source order.
            if (deleter.IsDeleted(shape.GetBounds(), aPage.Number))
            {
                continue;
            }

            items.Add(shape);
        }
    }

    private void CollectAnnotations(Page aPage)
    {
        foreach (Annotation2 annotation in annotationSource.GetAnnotations(aPage))
        {
            if (deleter.IsDeleted(annotation.GetRect(), aPage.Number))
            {
                continue;
            }

            texts.Add(annotation);
        }
    }

    private void CollectParagraphs(Page aPage)
    {
        foreach (TextLayoutBase2 artifact in paragraphExtractor.GetParagraphs(aPage))
        {
            // Unlike the other two filters, this one tests a point set, and it passes 0.005 as the
            // third argument.
            if (deleter.ArePointsDeleted(artifact.GetPoints(), aPage.Number, 0.005))
            {
                continue;
            }

            images.Add(artifact);
        }
    }
#endregion
}
