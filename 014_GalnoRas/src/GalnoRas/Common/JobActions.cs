/*
 * Job actions as combinable bits in an int; a job can request several, for example Convert |
 * CompressZip gives 0x0005.
 */
using System;

namespace Galnoras.Common
{
#region JobActions

    /// <summary>
    /// Available job actions
    /// </summary>
    [Flags]
    internal enum JobActions
    {
        None = 0x0000,
        Convert = 0x0001,
        Combine = 0x0002,
        CompressZip = 0x0004,
        CompressRar = 0x0008,
        Trace = 0x0010,
        ConvertBody = 0x0020,
        BindData = 0x0040,
        Print = 0x0080,
        Compare = 0x0100,
        ImportAnnotations = 0x0200,
        Split = 0x0400,
        View = 0x0800,
        Index = 0x1000,
        NumberLines = 0x2000,
        ExportAnnotation = 0x4000,
        /// <summary>
        /// SyncStorage uses bit 15, so the sixteen actions fill exactly the low 16 bits.
        /// </summary>
        SyncStorage = 0x8000
    }

#endregion
}
