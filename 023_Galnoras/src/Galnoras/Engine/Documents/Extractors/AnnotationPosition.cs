/*
 * Coordinate mode for IDocument.ExtractComments, which defaults to Absolute over Relative.
 */
namespace Galnoras.Engine.Documents.Extractors
{
    public enum AnnotationPosition
    {
        Absolute,

        Relative
    }
}
