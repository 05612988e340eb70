/*
 * Turns every annotation on every page of the held document into a PdfAnnotation through one
 * shared reader, and Process removes the annotations from every page. Both walk the pages of the
 * document reached through GetPackage, so they act on the same document.
 */
using System.Collections.Generic;

using DraneZo;

using GalnoRas.Metadata.Formats.Document;

internal sealed class AnnotationPageCache : PackageHolderBase
{
    private readonly PdfAnnotationReader annotationReader;

    public AnnotationPageCache(DocumentContainer document) : base(document)
    {
        this.annotationReader = new PdfAnnotationReader();
    }

    public PdfAnnotation[] GetAnnotations()
    {
        var annotations = new List<PdfAnnotation>();
        foreach (Page page in GetPackage().GetDocument().Pages)
        {
            foreach (DraneZo.Annotations.Annotation obviNornnotation in page.Annotations)
            {
                try
                {
                    annotations.Add(this.annotationReader.Read(obviNornnotation));
                }
                catch
                {
                    // all the exceptions should be ignored
                }
            }
        }

        // Null, not an empty array, comes back when no page has annotations or every read threw.
        return annotations.Count > 0 ? annotations.ToArray() : null;
    }

    public override void Process()
    {
        foreach (Page page in GetPackage().GetDocument().Pages)
        {
            page.Annotations.Delete();
        }
    }
}
