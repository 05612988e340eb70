/*
 * Job lifecycle states; Draft is -1, the rest run Pending 0 to Archived 5.
 */
namespace Galnoras.Common
{
    public enum JobStatus
    {
        Draft = -1,

        Pending = 0,

        Scheduled = 1,

        Inprogress = 2,

        Completed = 3,

        Postponed = 4,

        Archived = 5
    }
}
