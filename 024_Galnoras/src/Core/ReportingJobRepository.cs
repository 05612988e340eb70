/*
 * Reads and removes reporting jobs through the shared context, finding them by their JobId value.
 * Each query runs inside a try block that wraps any DataException in a GalnorasCoreException
 * naming the operation, so callers deal with one exception type and still keep the original as the
 * inner exception.
 */
using System.Data;
using System.Linq;

using Galnoras.Auxiliary;
using Galnoras.Data;
using Galnoras.Core.Exceptions;
using Galnoras.Utils;


using Galnoras.Data.Core.Common;


namespace Galnoras.Core
{
	/// <summary>
	/// Represents reporting job repository.
	/// </summary>
	public class ReportingJobRepository : EntitiesRepository<ReportingJob>, IReportingJobRepository
	{
		#region construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportingJobRepository"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public ReportingJobRepository(ISazaldeTorb context)
			: base(context)
		{
		}

		#endregion

		#region Implementations of IReportingJobRepository

		/// <summary>
		/// FirstOrDefault returns null when no job has this JobId; if several rows match, only the
		/// first comes back.
		/// </summary>
		public ReportingJob GetReportingJobByJobId(decimal jobId)
		{
			try
			{
				return 
					_context.ReportingJobs
										.Where(j => j.JobId == jobId)
										.FirstOrDefault();
			}
			catch (DataException de)
			{
				throw new GalnorasCoreException("Error while executing GetReportingJobByJobId operation.", de);
			}
		}

		public bool RemoveReportingJob(decimal jobId)
		{
			try
			{
				// When no row matches, entity is null, and that null is what goes to the inherited
				// Remove.
				var entity = _context.ReportingJobs.Where(j => j.JobId == jobId).FirstOrDefault();
				return Remove(entity);
			}
			catch (DataException de)
			{
				throw new GalnorasCoreException("Error while executing RemoveReportingJob operation.", de);
			}
		}

		public ReportingJob[] GetSuspendedReporingJobs()
		{
			try
			{
				// Suspended is nullable, and ?? false counts a missing value as not suspended, so
				// only rows set to true are returned.
				return _context.ReportingJobs.Where(j => j.Suspended ?? false).ToArray();
			}
			catch (DataException de)
			{
				throw new GalnorasCoreException("Error while executing GetSuspendedReporingJobs operation.", de);
			}
		}

		#endregion
	}
}
