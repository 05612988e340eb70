/*
 * COM-visible document model contract giving access to pages, resources, metadata, outlines, fonts
 * and images, plus an element tree that can be queried, enumerated, entered at its root, and
 * edited by removing elements, inserting an element with an annotation, or adding an annotation
 * alone.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Primary)]
internal interface IDocumentModel
{
    PageList GetPages();

    ResourceList GetResources();

    MetadataBlock GetMetadata();

    OutlineList GetOutlines();

    DocumentElement FindElement(ElementQuery query);

    System.Collections.Generic.IEnumerable<DocumentElement> GetAllElements();

    DocumentElement GetRootElement();

    void RemoveElement(DocumentElement element);

    void InsertElement(DocumentElement element, AnnotationItem annotation);

    void AddAnnotation(AnnotationItem annotation);

    IEnumerable<FontEntry> GetFonts();

    IEnumerable<BaseFilter> GetImages();
}
