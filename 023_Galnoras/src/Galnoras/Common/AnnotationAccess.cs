/*
 * Byte-backed annotation visibility where Public is 0 and Private is 1.
 */
namespace Galnoras.Common
{
    public enum AnnotationAccess : byte
    {
        Public,

        Private
    }
}
