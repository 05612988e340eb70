/*
 * Service contract for JobError: add, remove and update returning bool, a lookup by decimal id,
 * and the repository's per-job, per-document error list. Each member is tagged with Log.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IJobErrorService
    {

        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddJobError(Galnoras.Data.JobError item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveJobError(Galnoras.Data.JobError item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateJobError(Galnoras.Data.JobError item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.JobError GetJobError(decimal id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.JobError[] GetJobDocumentErrors(decimal jobId, decimal originalDocId);
    }
}
