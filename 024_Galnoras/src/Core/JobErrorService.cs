using System;
using System.Collections.Generic;
using Galnoras.Data;
using Galnoras.Auxiliary;

namespace Galnoras.Core
{
	/// <summary>
	/// JobError Service
	/// </summary>
	public class JobErrorService : ServiceBase<IJobErrorRepository>, IJobErrorService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JobErrorService"/> class.
		/// </summary>
		/// <param name="repository">
		/// Reference to JobError repository.
		/// </param>
		public JobErrorService(IJobErrorRepository repository) : base(repository)
		{ }

		/// <summary>
		/// Adds the JobError item.
		/// </summary>
		/// <param name="item">Item to add</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool AddJobError(JobError item)
		{
			// A null item is rejected before it reaches the repository.
			Throw.IfNull(item, Resources.Application_JobErrorService_AddJobError_InvalidJobError);
			return _repository.Add(item);
		}

		/// <summary>
		/// Removes the JobError item.
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool RemoveJobError(JobError item)
		{
			// Remove and Update reuse the AddJobError message resource when the item is null.
			Throw.IfNull(item, Resources.Application_JobErrorService_AddJobError_InvalidJobError);
			return _repository.Remove(item);
		}

		/// <summary>
		/// Updates the JobError item.
		/// </summary>
		/// <param name="item">Item to update</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool UpdateJobError(JobError item)
		{
			Throw.IfNull(item, Resources.Application_JobErrorService_AddJobError_InvalidJobError);
			return _repository.Update(item);
		}

		/// <summary>
		/// Gets the JobError item.
		/// </summary>
		/// <param name="id">
		/// The JobError identifier.
		/// </param>
		/// <returns>
		/// JobError <see cref="JobError"/> 
		/// </returns>
		public JobError GetJobError(decimal id)
		{
			// Ids of zero or less are rejected before any query runs.
			Throw.IfNotGreater(id, 0, Resources.Application_JobErrorService_GetJobError_InvalidId);
			return _repository.Get(id);
		}

		/// <summary>
		/// Gets all the JobErrors for specifed job and document
		/// </summary>
		/// Job id and documentId of current input file for this job  
		/// <returns>
		/// Array of JobErrors
		/// </returns>
		public JobError[] GetJobDocumentErrors(decimal jobId, decimal originalDocId )
		{
			// Both ids must be strictly positive. The job id is checked first, so when both are
			// invalid the job-id message is the one reported.
			Throw.IfNotGreater(jobId, 0, Resources.Application_JobErrorService_GetJobDocumentErrors_InvalidJobId);
			Throw.IfNotGreater(originalDocId, 0, Resources.Application_JobErrorService_GetJobDocumentErrors_InvalidOriginalDocId);

			return _repository.GetJobDocumentErrors(jobId, originalDocId);
		}
	}
}
