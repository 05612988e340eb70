/*
 * Declares ReportingJob maintenance: add, remove, update and get by record id, removal and lookup
 * by job id, incrementing an attempts count, suspending a record and listing suspended ones.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IReportingJobService
    {
        bool AddReportingJob(ReportingJob rptJob);

        bool RemoveReportingJob(ReportingJob rptJob);

        bool UpdateReportingJob(ReportingJob rptJob);


        ReportingJob GetReportingJob(decimal id);

        /// <summary>
        /// This overload takes a job id, not the record id that GetReportingJob takes.
        /// </summary>
        bool RemoveReportingJob(decimal jobId);

        ReportingJob GetReportingJobByJobId(decimal jobId);

        void IncrementAttemptsCount(decimal jobId);

        bool SuspendReportingJob(ReportingJob rptJob);

        ReportingJob[] GetSuspendedReporingJobs();
    }
}
