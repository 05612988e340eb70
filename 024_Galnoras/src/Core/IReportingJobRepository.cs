/*
 * Repository for ReportingJob records, with lookup and removal by job id and a
 * GetSuspendedReporingJobs listing.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IReportingJobRepository : IRepository<ReportingJob>
    {
        ReportingJob GetReportingJobByJobId(decimal jobId);

        bool RemoveReportingJob(decimal jobId);

        ReportingJob[] GetSuspendedReporingJobs();
    }
}
