/*
 * Reviewer rights as uint bit flags; All is 63, every right from CanView 1 through CanRedact 32
 * combined.
 */
namespace Galnoras.Common
{
    using System;

    [Flags]
    public enum AnnotationReviewerRights : uint
    {
        None = 0,
        CanView = 1,
        CanAnnotate = 2,
        CanDownload = 4,
        CanExport = 8,
        CanDelete = 16,
        CanRedact = 32,
        All = 63,
    }
}
