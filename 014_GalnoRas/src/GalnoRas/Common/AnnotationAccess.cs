/*
 * Byte-sized annotation visibility; Public is zero and is therefore the default.
 */
namespace Galnoras.Common
{
#region AnnotationAccess

    /// <summary>
    /// Annotation access
    /// </summary>
    internal enum AnnotationAccess : byte
    {
        Public = 0x00,
        Private = 0x01
    }

#endregion
}
