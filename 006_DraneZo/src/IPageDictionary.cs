/*
 * Extends a PDF dictionary node with typed getters for page entries: annotation-style lists, media
 * and crop boxes, resources, parent, thumbnail, group, intent, and flagged values such as tab
 * order, user unit and struct parents. It also enumerates as pairs of string key and node.
 */
using System.Collections.Generic;

internal interface IPageDictionary : IPdfDictionary2, IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>
{
    AnnotationList GetAnnotations();
    AnnotationList GetWidgets();
    AnnotationList GetLinks();
    AnnotationList GetFields();
    IElementList GetKeys();
    ITextNode GetText();
    IFlagged GetFlags();
    AnnotationList GetBeads();
    IElementList GetNames();
    /// <summary>
    /// Media and crop boxes are each available both as a geometry shape and as the underlying node.
    /// </summary>
    IGeometryShape GetMediaBox();
    IDocumentNode GetMediaBoxNode();
    IGeometryShape GetCropBox();
    IDocumentNode GetCropBoxNode();
    IDocumentNode GetResources();
    IDocumentNode GetParent();
    IDocumentNode GetThumbnail();
    AnnotationList GetThreads();
    AnnotationList GetActions();
    IFlagged GetTabOrder();
    IDocumentNode GetGroup();
    IDocumentNode GetIntent();
    AnnotationList GetOutputIntents();
    AnnotationList GetAssociatedFiles();
    IFlagged GetUserUnit();
    IFlagged GetStructParents();
    /// <summary>
    /// Invalidate takes no arguments and returns nothing.
    /// </summary>
    void Invalidate();
}
