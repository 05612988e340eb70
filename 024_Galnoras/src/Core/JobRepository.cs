using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Linq.Expressions;
using Galnoras.Auxiliary;
using Galnoras.Common;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary > 
    /// Jobs repository
    /// </summary >
    public class JobRepository : EntitiesRepository<Job>, IJobRepository
    {
        /// <summary > 
        /// Initializes a new instance of class <see cref="JobRepository"/>
        /// </summary >
        /// < param name = "context" > Database context</param>
        public JobRepository(IWelletraDb context)
            : base(context)
        {
        }

        #region Implementation of IJobRepository

        /// <summary > 
        /// Add new JobDocument to the database
        /// </summary >
        /// < param name = "jobDocument" > Job document to add</param>
        /// < returns > Operation success </ returns >
        public bool AddJobDocument(JobDocument jobDocument)
        {
            if (jobDocument == null)
            {
                throw new ArgumentNullException("jobDocument");
            }

            // Database failures are rethrown as GalnorasCoreException. Any other exception
            // propagates unwrapped, and true is returned only after the commit completes.
            try
            {
                AddAndCommit(_context.JobDocuments, jobDocument);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }

            return true;
        }

        /// <summary > 
        /// Add new JobDocumentDataSource to the database
        /// </summary >
        /// < param name = "jobDocumentDataSource" > Job document data source to add</param>
        /// < returns > Operation success </ returns >
        public bool AddJobDocumentDataSource(JobDocumentDataSource jobDocumentDataSource)
        {
            if (jobDocumentDataSource == null)
            {
                throw new ArgumentNullException("jobDocumentDataSource");
            }

            try
            {
                AddAndCommit(_context.JobDocumentDataSources, jobDocumentDataSource);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }

            return true;
        }

        /// <summary > 
        /// Update job document
        /// </summary >
        /// < param name = "jobDocument" > Job document to update</param>
        /// < returns > Operation success </ returns >
        public bool UpdateJobDocument(JobDocument jobDocument)
        {
            if (jobDocument == null)
            {
                throw new ArgumentNullException("jobDocument");
            }

            try
            {
                UpdateAndCommit(_context.JobDocuments, jobDocument);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }

            return true;
        }

        /// <summary > 
        /// Delete job document
        /// </summary >
        /// < param name = "jobDocument" > Job document to delete </param >
        /// < returns > Operation success </ returns >
        public bool DeleteJobDocument(JobDocument jobDocument)
        {
            if (jobDocument == null)
            {
                throw new ArgumentNullException("jobDocument");
            }

            try
            {
                RemoveAndCommit(_context.JobDocuments, jobDocument);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }

            return true;
        }

        /// <summary > 
        /// Add new job error to the database
        /// </summary >
        /// < param name = "jobError" > Job error to add</param>
        /// < returns > Operation success </ returns >
        public bool AddJobError(JobError jobError)
        {
            if (jobError == null)
            {
                throw new ArgumentNullException("jobError");
            }

            try
            {
                AddAndCommit(_context.JobErrors, jobError);
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }

            return true;
        }

        /// <summary > 
        /// Get job errors collection
        /// </summary >
        /// < param name = "jobId" > Job id</param>
        /// < returns > Collection of job errors </ returns >
        public JobError[] GetJobErrors(decimal jobId)
        {
            try
            {
                JobError[] errors = (from d in _context.JobErrors where d.JobId == jobId select d).ToArray();
                // Errors are detached so later changes to them are not tracked or saved by this
                // context.
                DetachAll(_context.JobErrors, errors);
                return errors;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Get job by id
        /// </summary >
        /// < param name = "jobId" > Job id </ param >
        /// < returns > Job object </ returns >
        public Job GetJob(decimal jobId)
        {
            return Get(jobId);
        }

        /// <summary > 
        /// Get job by name
        /// </summary >
        /// < param name = "userId" > Job's owner key </ param >
        /// < param name = "name" > Name </ param >
        /// < returns > Job object </ returns >
        public Job GetJobByName(long userId, string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            try
            {
                // The match is case-insensitive and scoped to one user. If several jobs share the
                // name, the first is returned, and null is returned when there is none.
                return (from d in _objectSet where d.UserId == userId && d.Name.ToLower() == name.ToLower() select d).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Get job by guid
        /// </summary >
        /// < param name = "jobGuid" > Job's guid </ param >
        /// < returns > Job object </ returns >
        public Job GetJob(string jobGuid)
        {
            if (jobGuid == null)
            {
                throw new ArgumentNullException("jobGuid");
            }

            try
            {
                // Exact guid match. Returns null when no job has this guid.
                return (from d in _objectSet where d.Guid == jobGuid select d).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Get job document
        /// </summary >
        /// < param name = "jobId" > Job's id </ param >
        /// < param name = "documentId" > Document id </ param >
        /// < returns > Job document object </ returns >
        public JobDocument GetJobDocument(decimal jobId, decimal documentId)
        {
            try
            {
                // Take(1).ToArray()[0] throws IndexOutOfRangeException when no document matches,
                // and the catch below wraps it, so a missing document surfaces as
                // GalnorasCoreException rather than null.
                return (from d in _context.JobDocuments where d.JobId == jobId && d.DocumentId == documentId select d).Take(1).ToArray()[0];
            }
            catch (Exception ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Returns latest prior time job in pending state 
        /// </summary >
        /// < returns > Job</ returns >
        public Job GetFirstPendingJob()
        {
            try
            {
                DateTime scheduledBefore = DateTime.UtcNow;
                // Picks the pending job with the latest ScheduledTime among those already due.
                // Jobs with a null ScheduledTime never satisfy the comparison and
                // are skipped.
                return (from d in _context.Jobs where d.Status == (int) JobStatus.Pending && d.ScheduledTime <= scheduledBefore select d).OrderByDescending(d => d.ScheduledTime).FirstOrDefault();
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Get jobs with specified status
        /// </summary >
        /// < param name = "status" > Status of jobs to select</param>
        /// < returns > Job collection </ returns >
        public Job[] GetJobs(JobStatus status)
        {
            try
            {
                // A null Status is coalesced to -1 so the comparison is never made against NULL.
                // Results are highest priority first, and they are detached so the context does
                // not track them.
                Job[] jobs = (from d in _context.Jobs where (d.Status??-1) == ((int) status) orderby d.Priority descending select d).ToArray();
                DetachAll(_context.Jobs, jobs);
                return jobs;
            }
            catch (Exception ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Get jobs collection for some statuses
        /// </summary >
        /// < param name = "statuses" > Jobs statuses</param>
        /// < returns > Jobs collection </ returns >
        public Job[] GetJobs(JobStatus[] statuses)
        {
            List<Job> jobs = new List<Job>();

            // Results are grouped by status in array order, each group sorted by priority. A
            // status listed twice returns its jobs twice, and a null array throws
            // NullReferenceException.
            foreach (JobStatus status in statuses)
            {
                jobs.AddRange(GetJobs(status));
            }

            return jobs.ToArray();
        }

        /// <summary > 
        /// Gets list of neglected jobs
        /// </summary >
        /// < param name = "timeout" > Neglection timeout</param>
        /// < returns > Jobs collection </ returns >
        public Job[] GetHungJobs(TimeSpan timeout)
        {
            Job[] jobs = GetJobs(new[] { JobStatus.InProgress, JobStatus.Registered });
            // Jobs are filtered in memory after every InProgress and Registered job is loaded.
            // Jobs without ScheduledTime are dropped first, so the DateTime.Now fallback is never
            // used. ScheduledTime is compared with the current UTC time. For example, with a
            // 30-minute timeout, a job scheduled at 10:00 is returned at 10:45 (45 ≥ 30).
            return jobs.Where(d => d.ScheduledTime != null).Where(d => { DateTime start = d.ScheduledTime ?? DateTime.Now; return (DateTime.Now.ToUniversalTime().Subtract(start).TotalMilliseconds) >= (timeout.TotalMilliseconds); }).ToArray();
        }

        /// <summary > 
        /// Get pending jobs collection
        /// </summary >
        /// < param name = "count" > Quantity to get</param>
        /// < returns > Job collection </ returns >
        public Job[] GetPendingJobs(int count = -1)
        {
            try
            {
                DateTime currentTime = DateTime.UtcNow;
                // A null ScheduledTime counts as due now. Order is highest priority first, then
                // oldest request first.
                IQueryable<Job> jobsQuery = from d in _context.Jobs where (d.Status??-1) == (int) JobStatus.Pending && (d.ScheduledTime ?? currentTime) <= currentTime select d;

                jobsQuery = jobsQuery.OrderByDescending(d => d.Priority).ThenBy(d => d.RequestedTime);
                // A count of zero or less, including the default -1, returns every due job.
                if (count > 0)
                {
                    jobsQuery = jobsQuery.Take(count);
                }

                var jobs = jobsQuery.ToArray();
                // Detached so callers can change the returned jobs without affecting this context.
                DetachAll(_context.Jobs, jobs);
                return jobs;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Get jobs by creation date and statuses with paging
        /// </summary >
        /// < param name = "userId" > Owner id</param>
        /// < param name = "index" > Page index</param>
        /// < param name = "count" > Count of items to take</param>
        /// < param name = "date" > Date when jobs created</param>
        /// < param name = "statuses" > Statuses</param>
        /// < param name = "actions" > Jobs actions filter</param>
        /// < param name = "excludeActions" > Exclude actions </ param >
        /// < param name = "jobName" > Job name filter </ param >
        /// < param name = "orderBy" > Field name to order by</param>
        /// < param name = "orderAsc" > Order type</param>
        /// < returns > Collection with paging info </ returns >
        public PagedResult<Job> GetJobs(long userId, int index, int count, DateTime? date, JobStatus[] statuses, JobActions actions = 0, JobActions excludeActions = 0, string jobName = null, string orderBy = null, bool orderAsc = true)
        {
            try
            {
                // A job must carry all bits of actions, so 0 matches every job. It is excluded
                // only if it carries all bits of excludeActions. For example, excluding A|B drops
                // a job with A|B but keeps one with only A. An excludeActions of 0 disables
                // exclusion.
                IQueryable<Job> jobsQuery = from d in _context.Jobs
                                            where d.UserId == userId
                                                && ((JobActions)d.ActionsMask & actions) == actions
                                                && (excludeActions == 0 || ((JobActions)d.ActionsMask & excludeActions) != excludeActions)
                                            select d;

                if (date != null)
                {
                    DateTime requestedDate = date.Value.Date;
                    // Only the calendar day is compared, and any time part of date is ignored.
                    jobsQuery = jobsQuery.Where(d => EntityFunctions.TruncateTime(d.RequestedTime) == (DateTime?) requestedDate);
                }

                // A null or empty statuses array applies no status filter.
                if (statuses != null && statuses.Length > 0)
                {
                    List<int> statusesList = statuses.Select(d => Convert.ToInt32(d)).ToList();
                    jobsQuery = jobsQuery.Where(d => statusesList.Contains(d.Status ?? -1));
                }

                if (!string.IsNullOrEmpty(jobName))
                {
                    // Case-insensitive substring match on the job name.
                    jobsQuery = jobsQuery.Where(d => d.Name.ToLower().Contains(jobName.ToLower()));
                }

                if (!string.IsNullOrEmpty(orderBy))
                {
                    jobsQuery = orderAsc ? jobsQuery.OrderBy(orderBy) : jobsQuery.OrderByDescending(orderBy);
                }
                else
                {
                    // Without orderBy, the newest requests come first.
                    jobsQuery = jobsQuery.OrderByDescending(d => d.RequestedTime);
                }

                // Count is the total across all pages. index is the number of rows skipped, not a
                // page number. Two queries are run.
                return new PagedResult<Job> { Count = jobsQuery.Count(), Entities = jobsQuery.Skip(index).Take(count).ToArray() };
            }
            catch (Exception ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary > 
        /// Get all job documents with paging
        /// </summary >
        /// < param name = "userId" > User id</param>
        /// < param name = "index" > Index on page</param>
        /// < param name = "count" > Count items on page</param>
        /// < param name = "actions" > Job actions filter</param>
        /// < param name = "excludeActions" > Exclude actions </ param >
        /// < param name = "orderBy" > Field name to order by</param>
        /// < param name = "orderAsc" > Order type</param>
        /// < returns > Collection with paging info </ returns >
        public PagedResult<JobDocument> GetJobDocuments(long userId, int index, int count, JobActions actions = 0, JobActions excludeActions = 0, string orderBy = null, bool orderAsc = true)
        {
            try
            {
                int[] actionMasks = new[] { 2, 4, 8 };
                // The XOR keeps output documents of jobs that have at least one of the bits 2, 4
                // or 8 in ActionsMask, and non-output documents of jobs that have none of them. A
                // null IsOutput counts as non-output.
                var documentsQuery = from job in _context.Jobs
                                     join jobDocument in _context.JobDocuments on job.Id equals jobDocument.JobId
                                     where job.UserId == userId && ((jobDocument.IsOutput ?? false) ^ !actionMasks.Any(m1 => (job.ActionsMask & m1) == m1))
                                     select new { JobDocument = jobDocument, RequestedTime = job.RequestedTime };
                PagedResult<JobDocument> pagedResult = new PagedResult<JobDocument>();
                pagedResult.Count = documentsQuery.Count();
                // Entity Framework only allows Skip on an ordered query, so the sort by the job's
                // RequestedTime must stay before Skip. Count above is the total before paging.
                pagedResult.Entities = documentsQuery.OrderBy(m1 => m1.RequestedTime).Skip(index).Take(count).Select(m1 => m1.JobDocument).ToArray();
                return pagedResult;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        /// <summary>
        /// Reloads the job's values from the database. The job is attached first so the context
        /// tracks it when Refresh runs.
        /// </summary>
        public virtual void RefreshJob(Job job)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            AttachAll(_context.Jobs, new[] { job });
            Refresh(job);
        }

        #endregion

        #region IJobRepository Members

        /// <summary>
        /// Returns the distinct days on which the user's matching jobs were requested, newest
        /// first. The actions and excludeActions filters follow the same rules as in GetJobs.
        /// </summary>
        public DateTime[] GetRequestedDatesDistinctByUserGuid(string guid, JobStatus[] statuses, JobActions actions = 0, JobActions excludeActions = 0)
        {
            try
            {
                var dates = from d in _context.Jobs
                            where d.User.Guid == guid
                                && d.RequestedTime != null
                                && ((JobActions)d.ActionsMask & actions) == actions
                                && (excludeActions == 0 || ((JobActions)d.ActionsMask & excludeActions) != excludeActions)
                            select d;

                if (statuses != null && statuses.Length > 0)
                {
                    List<int> statusesList = statuses.Select(d => Convert.ToInt32(d)).ToList();
                    // A null or empty statuses array leaves the dates unfiltered by status.
                    dates = from d in dates where statusesList.Contains(d.Status ?? -1) select d;
                }

                // The whole set of request timestamps is loaded, and the date part, de-duplication
                // and ordering are done in memory. Distinct keeps first occurrences, so the
                // newest-first order survives.
                ObjectQuery<DateTime> query = (ObjectQuery<DateTime>)from a in dates select (DateTime)a.RequestedTime;
                var distinctResult = query.ToArray();
                return
                    distinctResult.OrderByDescending(a => a.Date)
                        .Select(a => a.Date)
                        .Distinct()
                        .ToArray();
            }
            catch (Exception)
            {
                // Any failure, including a cast or connection error, yields an empty array instead
                // of an exception.
                return new DateTime[0];
            }
        }

        #endregion

        #region Implementation of IJobRepository

        /// <summary > 
        /// Get jobs count
        /// </summary >
        /// < param name = "statuses" > Filter by statuses</param>
        /// < returns > Count of jobs </ returns >
        public int GetJobCount(params JobStatus[] statuses)
        {
            try
            {
                // statuses.Cast<int> unboxes each enum value. An empty array gives 0. A null array
                // throws ArgumentNullException, which the DataException handler does not catch.
                int[] statusesInt = statuses.Cast<int>().ToArray();
                var jobsCount = (from d in _objectSet where (statusesInt.Contains(d.Status??-1)) select d).Count();
                return jobsCount;
            }
            catch (DataException ex)
            {
                throw new GalnorasCoreException("No connection to database or error with operation", ex);
            }
        }

        #endregion
    }
}
