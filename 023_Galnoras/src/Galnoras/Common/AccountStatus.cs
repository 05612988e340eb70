/*
 * Byte-backed account states numbered from zero: Active 0, Suspened 1, Closed 2.
 */
namespace Galnoras.Common
{
    public enum AccountStatus : byte
    {
        Active,

        Suspened,

        Closed
    }
}
