using System;
using System.Linq;
using System.Data.Entity;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Core.Exceptions;
using Galnoras.Utils;

namespace Galnoras.Core
{
    /// <summary>
    /// Represents the JobService class.
    /// </summary>
    public class JobService : ServiceBase<IJobRepository>, IJobService
    {
        /// <summary>
        /// Seconds of delay per priority step below 5. The delay is 12 * (5 - priority): priority 5
        /// runs at the requested time, priority 2 waits 36 s, priority 0 or null waits 60 s. A
        /// priority above 5 makes the delay negative, so the job is scheduled before its requested
        /// time.
        /// </summary>
        private double _priorityTimeout = 12d;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repository"></param>
        public JobService( IJobRepository repository ) : base( repository )
        {
            // do nothing
        }

        /// <summary>
        /// Schedules new job.
        /// </summary>
        /// <param name="job">Job to schedule.</param>
        /// <returns>Returns true if successful.</returns>
        public bool ScheduleJob( Job job )
        {
            // A null priority counts as 0, which gives the longest delay.
            double priority = 5d - (double)( job.Priority ?? 0 );

            // A null requested time means now. Values of kind Unspecified are treated as local
            // time and converted to UTC. Values already of kind Utc pass through unchanged.
            DateTime time = ( job.RequestedTime ?? DateTime.Now ).ToUniversalTime();

            // The requested time is written back in UTC so that both stored times use the same
            // base.
            job.RequestedTime = time;
            // Example: requested 10:00:00 UTC with priority 3 gives 12 * 2 = 24 s, so the job is
            // scheduled at 10:00:24 UTC.
            job.ScheduledTime = time.AddSeconds( _priorityTimeout * priority );

            return _repository.Add( job );
        }

        /// <summary>
        /// Changes job status.
        /// </summary>
        /// <param name="job">Job to process.</param>
        /// <param name="status">New job status.</param>
        /// <returns>Retuns true if successful.</returns>
        public bool ChangeJobStatus( Job job, JobStatus status )
        {
            // A single job goes through the same path as a batch, so both share the same null
            // check and update behaviour.
            return ChangeJobsStatus( new Job[] { job }, status );
        }

        /// <summary>
        /// Changes status for pull of jobs.
        /// </summary>
        /// <param name="jobs">Jobs to change status.</param>
        /// <param name="status">New job status.</param>
        /// <returns>Retuns true if successful.</returns>
        public bool ChangeJobsStatus( Job[] jobs, JobStatus status )
        {
            // Only a null array is rejected. A null element inside it fails inside the loop. An
            // empty array returns true without any update.
            if( jobs == null ) { throw new ArgumentNullException(); }

            // Jobs are updated one by one through the base Update. If an update throws partway
            // through, the earlier jobs keep their new status.
            Array.ForEach( jobs, j =>
            {
                j.Status = (int)status;

                Update( j );
            } );

            // Returns true whenever no exception is thrown. The results of the individual updates
            // are not checked.
            return true;
        }

        /// <summary>
        /// Soft removes job.
        /// </summary>
        /// <param name="job">Job to delete.</param>
        /// <returns>Returns true if successful.</returns>
        public bool RemoveJob( Job job )
        {
            return _repository.Remove( job );
        }

        /// <summary>
        /// Reassigns job to new user.
        /// </summary>
        /// <param name="job">Job to reassing.</param>
        /// <param name="userId">Id of new user.</param>
        /// <returns>Retuns true if successful.</returns>
        public bool ReassignJob( Job job, long userId )
        {
            // The new user id is set on the passed object before the update, so it stays there
            // even if the update returns false.
            job.UserId = userId;

            return _repository.Update( job );
        }

        /// <summary>
        /// Updates an existing job.
        /// </summary>
        /// <param name="job">Job to update.</param>
        /// <returns>Return true if successful.</returns>
        public bool UpdateJob( Job job )
        {
            return _repository.Update( job );
        }

        /// <summary>
        /// Creates new JobDocument and adds reference to job and document.
        /// </summary>
        /// <param name="job">Job to process.</param>
        /// <param name="document">Job document.</param>
        /// <returns></returns>
        public bool AddJobDocument( Job job, Document document )
        {
            // Only the ids are copied, so the job and the document must already have their ids
            // assigned.
            JobDocument jobDocument = new JobDocument { JobId = job.Id, DocumentId = document.Id };

            return AddJobDocument( jobDocument );
        }

        /// <summary>
        /// Adds job actions.
        /// </summary>
        /// <param name="job">Job with which actions are associated.</param>
        /// <param name="actions">Actions to add.</param>
        /// <returns></returns>
        public bool AddJobActions( Job job, JobActions actions )
        {
            // Actions can be added only while the status is null or one of these four values. For
            // any other status nothing changes and false is returned.
            if( !job.Status.HasValue
                || job.Status == (int)JobStatus.CompletedNoActions
                || job.Status == (int)JobStatus.NotStarted
                || job.Status == (int)JobStatus.InProgress
                || job.Status == (int)JobStatus.NotStartedWithErrors )
            {
                // Bitwise OR keeps the actions already set. For example, a mask of 3 combined with
                // a flag of 4 becomes 7, and adding a flag that is already set leaves the mask
                // unchanged.
                job.ActionsMask |= (int)actions;
                return _repository.Update( job );
            }

            return false;
        }

        /// <summary>
        /// Adds job document datasource
        /// </summary>
        /// <param name="jobDocumentJobDocumentDataSource"></param>
        /// <returns></returns>
        public bool AddJobDocumentDataSource( JobDocumentDataSource jobDocumentJobDocumentDataSource )
        {
            return _repository.AddJobDocumentDataSource( jobDocumentJobDocumentDataSource );
        }

        /// <summary>
        /// Adds job document datasource
        /// </summary>
        /// <param name="job">Job to associate datasource</param>
        /// <param name="document">document to associate datasource</param>
        /// <param name="dataSource">datasource to associate with job</param>
        /// <returns></returns>
        public bool AddJobDocumentDataSource( Job job, Document document, DataSource dataSource )
        {
            // Links the three records by id only, so the job, document and data source must
            // already have ids.
            JobDocumentDataSource jobDocumentJobDocumentDataSource = new JobDocumentDataSource()
            {
                JobId = job.Id,
                DocumentId = document.Id,
                DataSourceId = dataSource.Id
            };

            return AddJobDocumentDataSource( jobDocumentJobDocumentDataSource );
           
        }



        /// <summary>
        /// Creates new output JobDocument and adds reference to job and document.
        /// </summary>
        /// <param name="job">Job to process.</param>
        /// <param name="document">Output document.</param>
        /// <returns></returns>
        public bool AddJobOutputDocument( Job job, Document document )
        {
            // The output record carries the document's OriginalDocumentId so that it links back to
            // its source. IsOutput separates it from the input records created by
            // AddJobDocument(job, document).
            JobDocument jobDocument = new JobDocument
            {
                JobId = job.Id,
                DocumentId = document.Id,
                OriginalDocumentId = document.OriginalDocumentId,
                IsOutput = true
            };

            return AddJobDocument( jobDocument );
        }

        /// <summary>
        /// Adds a new JobDocument parameter.
        /// </summary>
        /// <param name="jobDocument">JobDocument parameter to add.</param>
        /// <returns></returns>
        public bool AddJobDocument( JobDocument jobDocument )
        {
            return _repository.AddJobDocument( jobDocument );
        }

        /// <summary>
        /// Updates an existing JobDocument parameter.
        /// </summary>
        /// <param name="jobDocument">JobDocument parameter to update.</param>
        /// <returns></returns>
        public bool UpdateJobDocument( JobDocument jobDocument )
        {
            return _repository.UpdateJobDocument( jobDocument );
        }

        /// <summary>
        /// Deletes an existing JobDocument parameter.
        /// </summary>
        /// <param name="jobDocument">JobDocument parameter to delete.</param>
        /// <returns></returns>
        public bool DeleteJobDocument( JobDocument jobDocument )
        {
            return _repository.DeleteJobDocument( jobDocument );
        }

        /// <summary>
        /// Adds new JobError.
        /// </summary>
        /// <param name="jobError">JobError to add.</param>
        /// <returns></returns>
        public bool AddJobError( JobError jobError )
        {
            return _repository.AddJobError( jobError );
        }

        /// <summary>
        /// Gets job with specified id.
        /// </summary>
        /// <param name="jobId">Job id.</param>
        /// <returns></returns>
        public Job GetJob( decimal jobId )
        {
            return _repository.GetJob( jobId );
        }

        /// <summary>
        /// Gets job with specified guid.
        /// </summary>
        /// <param name="jobGuid">Job guid.</param>
        /// <returns></returns>
        public Job GetJob( string jobGuid )
        {
            return _repository.GetJob( jobGuid );
        } 
        
        
        /// <summary>
        /// Gets job with specified user and given job name.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <param name="name">Job name.</param>
        /// <returns></returns>
        public Job GetJobByName( long userId, string name )
        {
            return _repository.GetJobByName(userId, name);
        }

        /// <summary>
        /// Gets job document.
        /// </summary>
        /// <param name="jobId">Job id.</param>
        /// <param name="documentId">Document id.</param>
        /// <returns></returns>
        public JobDocument GetJobDocument( decimal jobId, decimal documentId )
        {
            return _repository.GetJobDocument( jobId, documentId );
        }

        /// <summary>
        /// Get first pending job.
        /// </summary>
        /// <returns>First pending job.</returns>
        public Job GetFirstPendingJob()
        {
            return _repository.GetFirstPendingJob();
        }

        /// <summary>
        /// Gets job errors.
        /// </summary>
        /// <param name="jobId">Job id.</param>
        /// <returns></returns>
        public JobError[] GetJobErrors( decimal jobId )
        {
            return _repository.GetJobErrors( jobId );
        }

        /// <summary>
        /// Returns jobs by their status.
        /// </summary>
        /// <param name="status">Job status.</param>
        /// <returns>Array of Job objects.</returns>
        public Job[] GetJobs(JobStatus status)
        {
            return _repository.GetJobs(status);
        }

        /// <summary>
        /// Gets pending jobs.
        /// </summary>
        /// <param name="count">Number of jobs to retrieve.</param>
        /// <returns>A list of jobs.</returns>
        public Job[] GetPendingJobs( int count = -1 )
        {
            return _repository.GetPendingJobs( count );
        }

        /// <summary>
        /// Gets hung pending jobs.
        /// </summary>
        /// <params name="timeout">Timeout to judge job as hung.</params>
        /// <returns>A list of hung jobs.</returns>
        public Job[] GetHungJobs(TimeSpan timeout)
        {
            return _repository.GetHungJobs(timeout);
        }

        /// <summary>
        /// Gets jobs by given parameters.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="date"></param>
        /// <param name="statuses"></param>
        /// <param name="actions"></param>
        /// <param name="excludeActions"></param>
        /// <param name="orderBy"></param>
        /// <param name="orderAsc"></param>
        /// <param name="jobName"></param>
        /// <returns></returns>
        public PagedResult<Job> GetJobs( long userId, int index, int count, DateTime? date, JobStatus[] statuses, JobActions actions = JobActions.None, JobActions excludeActions = JobActions.None, string jobName = null, string orderBy = null, bool orderAsc = true )
        {
            // A negative index becomes 0, and a count of zero or less becomes int.MaxValue,
            // meaning no limit.
            return _repository.GetJobs( userId, index > 0 ? index : 0, count > 0 ? count : int.MaxValue, date, statuses, actions, excludeActions, jobName, orderBy, orderAsc );
        }

        /// <summary>
        /// Gets JobDocuments by the given parameters.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="actions"></param>
        /// <param name="excludeActions"></param>
        /// <param name="orderBy"></param>
        /// <param name="orderAsc"></param>
        /// <returns></returns>
        public PagedResult<JobDocument> GetJobDocuments( long userId, int index, int count, JobActions actions = JobActions.None, JobActions excludeActions = JobActions.None, string orderBy = null, bool orderAsc = true )
        {
            // Unlike GetJobs, the index and count are passed on without clamping.
            return _repository.GetJobDocuments( userId, index, count, actions, excludeActions, orderBy, orderAsc );
        }

        /// <summary>
        /// Refresh job with new values from DB.
        /// </summary>
        /// <param name="job">Job to refresh.</param>
        public virtual void RefreshJob( Job job )
        {
            _repository.RefreshJob( job );
        }

        /// <summary>
        /// Get distinct jobs by requested datetime.
        /// </summary>
        /// <param name="guid">User guid.</param>
        /// <param name="statuses">Jobs statuses(filter).</param>
        /// <param name="actions">Jobs actions (filter).</param>
        /// <param name="excludeActions">Exlude jobs actions (filter).</param>
        /// <returns></returns>
        public DateTime[] GetRequestedDatesDistinctByUserGuid( string guid, JobStatus[] statuses, JobActions actions = JobActions.None, JobActions excludeActions = JobActions.None )
        {
            return _repository.GetRequestedDatesDistinctByUserGuid( guid, statuses, actions, excludeActions );
        }

        /// <summary>
        /// Get job number by statuses
        /// </summary>
        /// <param name="statuses"></param>
        /// <returns></returns>
        public int GetJobCount( params JobStatus[] statuses )
        {
            return _repository.GetJobCount( statuses );
        }

    }
}
