/*
 * Byte-sized access levels; Inherited and Denied sit apart at 254 and 255.
 */
namespace Galnoras.Common
{
    public enum AccessLevel : byte
    {
        Private = 0,

        Restricted = 1,

        Public = 2,

        Inherited = 254,

        Denied = 255
    }
}
