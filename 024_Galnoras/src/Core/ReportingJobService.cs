/*
 * Guards arguments and passes reporting job requests on to the repository. Two methods change a
 * job and then save it through UpdateReportingJob: IncrementAttemptsCount and SuspendReportingJob.
 * IncrementAttemptsCount first loads the job by JobId and changes nothing when no job is found.
 */
using System;
using System.Collections.Generic;

using Galnoras.Data;

using Galnoras.Data.Core.Common;


namespace Galnoras.Core
{
	/// <summary>
	/// Represents reporting job service.
	/// </summary>
	public class ReportingJobService : ServiceBase<IReportingJobRepository>, IReportingJobService
	{
		#region construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportingJobService"/> class.
		/// </summary>
		/// <param name="repository">The repository.</param>
		public ReportingJobService(IReportingJobRepository repository)
			: base(repository)
		{
		}
		#endregion
		
		#region Implementations of IReportingJobService

		/// <summary>
		/// A null job is refused here before the repository sees it; RemoveReportingJob,
		/// UpdateReportingJob and SuspendReportingJob use the same guard.
		/// </summary>
		public bool AddReportingJob(ReportingJob rptJob)
		{
			if (rptJob == null)
			{
				throw new ArgumentNullException("rptJob");
			}

			return _repository.Add(rptJob);
		}

		public bool RemoveReportingJob(ReportingJob rptJob)
		{
			if (rptJob == null)
			{
				throw new ArgumentNullException("rptJob");
			}

			return _repository.Remove(rptJob);
		}

		public bool UpdateReportingJob(ReportingJob rptJob)
		{
			if (rptJob == null)
			{
				throw new ArgumentNullException("rptJob");
			}

			return _repository.Update(rptJob);
		}
		
		/// <summary>
		/// This looks up by the id handed to the inherited Get, while the next two methods match on
		/// JobId instead.
		/// </summary>
		public ReportingJob GetReportingJob(decimal id)
		{
			return _repository.Get(id);
		}

		public ReportingJob GetReportingJobByJobId(decimal jobId)
		{
			return _repository.GetReportingJobByJobId(jobId);
		}

		public bool RemoveReportingJob(decimal jobId)
		{
			return _repository.RemoveReportingJob(jobId);
		}

		/// <summary>
		/// Read, increment and save are separate calls, so each call raises the count by one, for
		/// example a stored 2 becomes 3.
		/// </summary>
		public void IncrementAttemptsCount(decimal jobId)
		{
			var job = GetReportingJobByJobId(jobId);
			if (job != null)
			{
				job.AttemptsCount++;
				UpdateReportingJob(job);
			}
		}

		public bool SuspendReportingJob(ReportingJob rptJob)
		{
			if (rptJob == null)
			{
				throw new ArgumentNullException("rptJob");
			}

			// The flag is set on the caller's own object, so that instance reads as suspended even
			// if the update then returns false.
			rptJob.Suspended = true;

			return UpdateReportingJob(rptJob);
		}

		public ReportingJob[] GetSuspendedReporingJobs()
		{
			return _repository.GetSuspendedReporingJobs();
		}


		#endregion
	}
}
