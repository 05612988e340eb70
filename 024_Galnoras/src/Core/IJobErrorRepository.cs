/*
 * Repository contract for JobError that adds a list of errors for a decimal job id and an original
 * document id.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IJobErrorRepository : IRepository<JobError>
    {

        [GenerateKey("JobErrors", "Get_{0}_{1}", true)]
        Galnoras.Data.JobError[] GetJobDocumentErrors(decimal jobId, decimal originalDocId);

        
    }
}
