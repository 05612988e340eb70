/*
 * Reviewer rights as combinable bits in a uint, one bit per right.
 */
using System;

namespace Galnoras.Common
{
#region AnnotationReviewerRights

    /// <summary>
    /// Annotation reviewer rights
    /// </summary>
    [Flags]
    internal enum AnnotationReviewerRights : uint
    {
        None = 0x0000,
        CanView = 0x0001,
        CanAnnotate = 0x0002,
        CanDownload = 0x0004,
        CanExport = 0x0008,
        CanDelete = 0x0010,
        CanRedact = 0x0020,
        /// <summary>
        /// All is the OR of the six rights above: 0x01 through 0x20 sum to 0x3f.
        /// </summary>
        All = 0x003f
    }

#endregion
}
