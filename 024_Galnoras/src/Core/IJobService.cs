using System;
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Groups job scheduling, status changes, removal, document links and lookups. Job and document
    /// ids are decimal and user ids are long. Most mutators report success as a bool.
    /// </summary>
    public interface IJobService
    {
        #region Create/Change Job

        /// <summary>
        /// Schedule the job to be processed at the server. The <see cref="Job"/>.JobStatus will be set to JobStutus.Pending.
        /// The <see cref="Job"/> putted to pending will be processed by Job Manager. The job can be processed on some external
        /// server (<b>Worker Server</b>) or at the same server.
        /// </summary>
        /// <param name="job">The job to schedule.</param>
        /// <returns>True or false whether the job has successfully been scheduled.</returns>
        bool ScheduleJob(Job job);

        /// <summary>
        /// Change the status of the specified job.
        /// </summary>
        /// <param name="job">The job to change.</param>
        /// <param name="status">The new status of the job.</param>
        /// <returns>True or false whether the job's status have been successfully changed.</returns>
        bool ChangeJobStatus(Job job, JobStatus status);

        /// <summary>
        /// Change the status of the jobs.
        /// </summary>
        /// <param name="jobs">The array of jobs to change.</param>
        /// <param name="status">The new status of the job.</param>
        /// <returns>True or false whether the jobs' statuses have been successfully changed.</returns>
        bool ChangeJobsStatus(Job[] jobs, JobStatus status);

        #endregion

        #region Remove Job Methods
        /// <summary>
        /// Remove the given job.
        /// </summary>
        /// <param name="job">The job to remove.</param>
        /// <returns>True or false whether the job has successfully been removed.</returns>
        bool RemoveJob(Job job);
        #endregion

        #region Update Job(Document) Methods
        
        /// <summary>
        /// Assigns the job to the other user, the job record will be assigned to the other user but job will be processed
        /// anyway. This process does not creates the copy of output documents. If the user need to create copy of output documents
        /// <see cref="Galnoras.Core.Application.IDocumentManagementService.ReassignJobDocuments"/> method should be used.
        /// </summary>
        /// <param name="job">The job to assign.</param>
        /// <param name="userId">The user to assign the job.</param>
        /// <returns>True or false whether the job has successfully been created.</returns>
        /// <remarks>
        /// Reassign process does not create output documents copy.
        /// </remarks>
        bool ReassignJob(Job job, long userId);

        /// <summary>
        /// Updates the meta data of the specified job.
        /// </summary>
        /// <param name="job">The job meta information to update.</param>
        /// <remarks>
        /// The Job should be selected first or use <see cref="Galnoras.Core.IJobService.GetJob(decimal)">GetJob</see>
        /// method to retrieve the job meta info. 
        /// </remarks>
        bool UpdateJob(Job job);

        /// <summary>
        /// Add document link to job.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="document"></param>
        /// <returns>True or false whether the job have successfully been updated.</returns>
        bool AddJobDocument(Job job, Document document);

        /// <summary>
        /// Add job document metadata
        /// </summary>
        /// <param name="jobDocument"></param>
        /// <returns>True or false whether the job have successfully been updated.</returns>
        bool AddJobDocument(JobDocument jobDocument);

        /// <summary>
        /// Update job document
        /// </summary>
        /// <param name="jobDocument"></param>
        /// <returns>True or false whether the job have successfully been updated.</returns>
        bool UpdateJobDocument(JobDocument jobDocument);

        /// <summary>
        /// Add output document to job.
        /// </summary>
        /// <param name="job"></param>
        /// <param name="document"></param>
        /// <returns>True or false whether the job have successfully been updated.</returns>
        bool AddJobOutputDocument(Job job, Document document);

        /// <summary>
        /// Add error message from job to it's errors log.
        /// </summary>
        /// <param name="jobError"></param>
        /// <returns>True or false whether the job have successfully been updated.</returns>
        bool AddJobError(JobError jobError);

        /// <summary>
        /// Sets the actions to the job. The <see cref="Job">Job.JobActions</see> will be updated. 
        /// </summary>
        /// <param name="job">The job to update.</param>
        /// <param name="actions">The actions to set to the job.</param>
        /// <returns></returns>
        bool AddJobActions(Job job, JobActions actions);

        /// <summary>
        /// Links the job document to the data sources.
        /// </summary>
        /// <returns>True or false whether the job have successfully been updated.</returns>
        bool AddJobDocumentDataSource(JobDocumentDataSource jobDocumentDataSource);
        
        /// <summary>
        /// Links the job document to the data sources.
        /// </summary>
        /// <returns>True or false whether the job have successfully been updated.</returns>
        bool AddJobDocumentDataSource(Job job, Document document, DataSource dataSource);
        
        /// <summary>
        /// Delete job document and it's file. Job document is mapping model to link 
        /// the Job to it's document.
        /// </summary>
        /// <param name="jobDocument"></param>
        /// <returns>True or false whether the output document file have successfully been deleted.</returns>
        bool DeleteJobDocument(JobDocument jobDocument);

        #endregion

        #region Job & Document selectors

        /// <summary>
        /// Looks a job up by its decimal id. The UpdateJob remarks point here for loading a job
        /// before it is updated.
        /// </summary>
        Job GetJob(decimal jobId);

        /// <summary>
        /// Looks a job up by its GUID string. This overload differs from the id lookup only by
        /// parameter type, so a string argument selects this one.
        /// </summary>
        Job GetJob(string jobGuid);

        /// <summary>
        /// Job names are matched within one user's jobs, so the same name under another userId is a
        /// separate lookup.
        /// </summary>
        Job GetJobByName(long userId, string name);

        /// <summary>
        /// A JobDocument is keyed by the pair of job id and document id. This matches the mapping
        /// model described at DeleteJobDocument.
        /// </summary>
        JobDocument GetJobDocument(decimal jobId, decimal documentId);

        /// <summary>
        /// Select oldest pending job.
        /// </summary>
        /// <returns>The most oldest not-completed job.</returns>
        Job GetFirstPendingJob();

        /// <summary>
        /// Select job errrors that raised during job processing.
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns>Array of job errors.</returns>
        JobError[] GetJobErrors(decimal jobId);

        /// <summary>
        /// Select job by job status.
        /// </summary>
        /// <param name="status"><see cref="JobStatus"/>Status of jobs to select.</param>
        /// <returns>Array of jobs.</returns>
        Job[] GetJobs(JobStatus status);
    
        /// <summary>
        /// Select pending jobs.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        Job[] GetPendingJobs(int count = -1);

        /// <summary>
        /// Select jobs that did not completed or were taken 
        /// and were not complete after specified job execution timeout.
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        Job[] GetHungJobs(TimeSpan timeout);


        /// <summary>
        /// Select jobs page.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <remarks>Used paging.</remarks>
        PagedResult<Job> GetJobs(long userId, int index, int count, DateTime? date, JobStatus[] statuses, JobActions actions = JobActions.None, JobActions excludeActions = JobActions.None, string jobName = null, string orderBy = null, bool orderAsc = true);

        /// <summary>
        /// Select job documents page.
        /// </summary>
        /// <param name="count"></param>
        /// <param name="userId"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        PagedResult<JobDocument> GetJobDocuments(long userId, int index, int count, JobActions actions = JobActions.None, JobActions excludeActions = JobActions.None, string orderBy = null, bool orderAsc = true);
        
        /// <summary>
        /// Get requested batches dates.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="statuses"></param>
        /// <param name="actions"></param>
        /// <param name="excludeActions"></param>
        /// <returns></returns>
        DateTime[] GetRequestedDatesDistinctByUserGuid(string guid, JobStatus[] statuses, JobActions actions = JobActions.None, JobActions excludeActions = JobActions.None);

        /// <summary>
        /// Refresh state of the job.
        /// </summary>
        /// <param name="job">The job.</param>
        void RefreshJob(Job job);

        /// <summary>
        /// Get a number of jobs
        /// </summary>
        /// <param name="statuses"></param>
        /// <returns>The number of jobs in queue</returns>
        int GetJobCount(params JobStatus[] statuses);
        #endregion
    }
}
