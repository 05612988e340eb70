/*
 * Repository contract for Job. It declares a refresh of a job object, writes for job documents,
 * their data sources and job errors, and lookups of jobs and job documents by id, GUID, name,
 * status, timeout or page. Each of the five writes carries RemoveCache on both "JobRepo" and
 * "DocumentRepo". Most lookups carry GenerateKey in "Jobs", "JobDocuments", "JobErrors" or
 * "AuxJobs".
 */
using Galnoras;

using System;
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IJobRepository : IRepository<Job>
    {
        /// <summary>
        /// RefreshJob takes the job, returns nothing and carries no attribute, unlike the writes
        /// below.
        /// </summary>
        void RefreshJob(Job job);

        [RemoveCache("JobRepo", false)]
        [RemoveCache("DocumentRepo", false)]
        bool AddJobDocument(JobDocument jobDocument);

        [RemoveCache("JobRepo", false)]
        [RemoveCache("DocumentRepo", false)]
        bool UpdateJobDocument(JobDocument jobDocument);

        [RemoveCache("JobRepo", false)]
        [RemoveCache("DocumentRepo", false)]
        bool AddJobDocumentDataSource(JobDocumentDataSource jobDocumentDataSource);

        [RemoveCache("JobRepo", false)]
        [RemoveCache("DocumentRepo", false)]
        bool AddJobError(JobError jobError);

        [RemoveCache("JobRepo", false)]
        [RemoveCache("DocumentRepo", false)]
        bool DeleteJobDocument(JobDocument jobDocument);


        /// <summary>
        /// The decimal id and string GUID overloads use the same format, "GetJob_{0}".
        /// </summary>
        [GenerateKey("Jobs", "GetJob_{0}")]
        Galnoras.Data.Job GetJob(decimal jobId);

        [GenerateKey("Jobs", "GetJob_{0}")]
        Galnoras.Data.Job GetJob(string jobGuid);

        [GenerateKey("Jobs", "GetJobByName_{0}_{1}", true)]
        Galnoras.Data.Job GetJobByName(long userId, string name);

        [GenerateKey("JobDocuments", "GetJobDocument_{0}_{1}", true)]
        Galnoras.Data.JobDocument GetJobDocument(decimal jobId, decimal documentId);

        [GenerateKey("Jobs", "GetFirstPendingJob", true)]
        Galnoras.Data.Job GetFirstPendingJob();

        [GenerateKey("JobErrors", "GetJobErrors_{0}", true)]
        Galnoras.Data.JobError[] GetJobErrors(decimal jobId);

        /// <summary>
        /// Of the status queries, only this single-status overload has GenerateKey. The array, hung
        /// and pending variants have none, and GetPendingJobs defaults count to -1.
        /// </summary>
        [GenerateKey("Jobs", "GetJobs_{0}", true)]
        Galnoras.Data.Job[] GetJobs(JobStatus status);
        Galnoras.Data.Job[] GetJobs(JobStatus[] statuses);
        Galnoras.Data.Job[] GetHungJobs(TimeSpan timeout);
        Galnoras.Data.Job[] GetPendingJobs(int count = -1);

        /// <summary>
        /// Ten parameters match ten placeholders, {0} to {9}. date is nullable, and status is a
        /// JobStatus array with no default.
        /// </summary>
        [GenerateKey("AuxJobs", "GetJobs_{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8}_{9}", true)]
        PagedResult<Galnoras.Data.Job> GetJobs(long userId, int index, int count, System.DateTime? date, JobStatus[] status, JobActions actions = JobActions.Undefined, JobActions excludeActions = JobActions.Undefined, string jobName = null, string orderBy = null, bool orderAsc = true);

        [GenerateKey("JobDocuments", "GetJobDocuments_{0}_{1}_{2}_{3}_{4}_{5}_{6}", true)]
        PagedResult<Galnoras.Data.JobDocument> GetJobDocuments(long userId, int index, int count, JobActions actions = JobActions.Undefined, JobActions excludeActions = JobActions.Undefined, string orderBy = null, bool orderAsc = true);

        [GenerateKey("Jobs", "GetRequestedDatesDistinctByUserGuid_{0}_{1}_{2}_{3}")]
        System.DateTime[] GetRequestedDatesDistinctByUserGuid(string guid, JobStatus[] statuses, JobActions actions = JobActions.Undefined, JobActions excludeActions = JobActions.Undefined);

        /// <summary>
        /// statuses is a params array, so a call with no statuses passes an empty array rather than
        /// null.
        /// </summary>
        [GenerateKey("Jobs", "GetJobCount_{0}", true)]
        int GetJobCount(params JobStatus[] statuses);
    }
}
