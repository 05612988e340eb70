/*
 * Applications, one bit each; without the Flags attribute, combinations other than All format as
 * plain numbers.
 */
using System;

namespace Galnoras.Common
{
#region Applications

    /// <summary>
    /// Applications list
    /// </summary>
    internal enum Applications
    {
        Dashboard = 0x0001,
        Annotation = 0x0002,
        Assembly = 0x0004,
        Conversion = 0x0008,
        Comparison = 0x0010,
        Signature = 0x0020,
        Viewer = 0x0040,
        /// <summary>
        /// All ORs the seven bits 0x01 to 0x40.
        /// </summary>
        All = 0x007f
    }

#endregion
}
