/*
 * Byte modes for IDocument.AddComments, which defaults to Append (0) over TrackChanges.
 */
namespace Galnoras.Common
{
    public enum AnnotationMode : byte
    {
        Append,

        TrackChanges
    }
}
