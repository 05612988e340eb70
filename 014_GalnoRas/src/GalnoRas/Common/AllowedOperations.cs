/*
 * Combinable operation flags; Print | Download gives 0x03, and zero means neither operation is
 * allowed.
 */
using System;

namespace Galnoras.Common
{
#region AllowedOperations

    /// <summary>
    /// Allowed operations
    /// </summary>
    [Flags]
    internal enum AllowedOperations : byte
    {
        Print = 0x01,
        Download = 0x02
    }

#endregion
}
