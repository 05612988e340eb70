/*
 * Job lifecycle statuses; Draft is negative, so the default value zero is Pending rather than
 * Draft.
 */
namespace Galnoras.Common
{
#region JobStatus

    /// <summary>
    /// Job statuses
    /// </summary>
    internal enum JobStatus
    {
        Draft = -1,
        Pending = 0x0000,
        Scheduled = 0x0001,
        Inprogress = 0x0002,
        Completed = 0x0003,
        Postponed = 0x0004,
        Archived = 0x0005
    }

#endregion
}
