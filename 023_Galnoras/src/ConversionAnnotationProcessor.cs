using Galnoras.Engine.Documents;
using Galnoras.Engine.Documents.Comments;
using Galnoras.Engine.Documents.Extractors;
using Galnoras.Common;

/// <summary>
/// Base class for implementing annotation processors, that obtain and set
/// annotations from supported document formats.
/// </summary>
/// <remarks>
/// Inherit from this class and implement
/// <see cref="AddComments(Comment[], AnnotationMode)"/>,
/// <see cref="ClearComments()"/>, and <see cref="GetComments(AnnotationPosition)"/>
/// methods to implement support for any document type that you like.
/// </remarks>
abstract class ConversionAnnotationProcessor : AnnotatorBase {
    /// <summary>
    /// Derived handlers reach the document only through GetDocument and SetDocument. They can swap
    /// it after construction.
    /// </summary>
    private IDocument document;
    /// <summary>
    /// Constructs an instance of the annotation processor.
    /// </summary>
    public ConversionAnnotationProcessor(IDocument document) {
        // No null check is made, so a null document is stored as given. SetDocument is not
        // virtual, so no derived code runs before the derived constructor does.
        SetDocument(document);
    }
    /// <summary>
    /// Sets the annotations from the specified source.
    /// </summary>
    /// <param name="annotations">List of annotations to set.</param>
    /// <param name="mode">specifies the behavior in case if there are exist annotation in the document</param>
    public abstract void AddComments(Comment[] annotations, AnnotationMode mode = AnnotationMode.Append);
    /// <summary>
    /// Removes all existing annotations.
    /// </summary>
    public abstract void ClearComments();
    /// <summary>
    /// Obtains existing annotations.
    /// </summary>
    /// <param name="position">Specifies whether coordinates are absolute or relative.</param>
    /// <returns>List of annotations.</returns>
    public abstract Comment[] GetComments(AnnotationPosition position = AnnotationPosition.Absolute);
    /// <summary>
    /// Returns the document most recently set, which may be null.
    /// </summary>
    protected IDocument GetDocument() {
        return document;
    }
    protected void SetDocument(IDocument document) {
        this.document = document;
    }
}
