/*
 * Byte-sized annotation mode; Append is zero and is therefore the default.
 */
namespace Galnoras.Common
{
#region AnnotationMode

    /// <summary>
    /// Annotation mode
    /// </summary>
    internal enum AnnotationMode : byte
    {
        Append = 0x00,
        TrackChanges = 0x01
    }

#endregion
}
