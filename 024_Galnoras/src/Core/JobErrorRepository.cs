using System.Linq;

using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
	/// <summary>
	/// JobError Repository
	/// </summary>
	public class JobErrorRepository : EntitiesRepository<JobError>, IJobErrorRepository
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JobErrorRepository"/> class.
		/// </summary>
		/// <param name="context">Reference to database</param>
		public JobErrorRepository(ISazaldeTorb context) : base(context) { }

		/// <summary>
		/// Gets the job document errors.
		/// </summary>
		/// <param name="jobId"> Job id - current job</param>
		/// <param name="originalDocId">Original doc id -documentId of current input file for this job </param>
		/// <returns>
		/// The <see cref="JobError"/>.
		/// </returns>
		public JobError[] GetJobDocumentErrors(decimal jobId, decimal originalDocId)
		{
			try
			{
				// Both the job id and the original document id must match. If no errors are
				// recorded the result is an empty array, and a DataException is wrapped with the
				// original as the inner exception.
				return _context.JobErrors.Where(e => e.JobId == jobId && e.OriginalDocumentId == originalDocId).ToArray();
			}
			catch (System.Data.DataException error)
			{
				throw new GalnorasCoreException(Resources.Application_JobErrorRepository_GetJobDocumentErrors_ErrorGetting, error);
			}
		}

	}

}
