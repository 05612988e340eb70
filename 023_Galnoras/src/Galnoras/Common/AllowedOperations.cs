/*
 * Combinable byte flags; Print 1 and Download 2 together make 3.
 */
namespace Galnoras.Common
{
    using System;

    [Flags]
    public enum AllowedOperations : byte
    {
        Print = 1,

        Download = 2
    }
}
