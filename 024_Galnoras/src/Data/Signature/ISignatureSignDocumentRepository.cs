using Galnoras.Data.MsSql.Entity6.Signature.DataContext;
using Galnoras.Common;

namespace Galnoras.Data.Signature
{
    public interface ISignatureSignDocumentRepository : IRepository<SignatureSignDocument>
    {
        /// <summary>
        /// Filters by JobStatus from Galnoras.Common rather than a signature status enum.
        /// </summary>
        SignatureSignDocument[] GetByStatus(JobStatus status);
        SignatureSignDocument[] GetByJobId(string jobGuid);
        SignatureSignDocument GetByDocumentId(decimal documentId);
        /// <summary>
        /// Envelope documents and form participants also offer a final-MD5 lookup.
        /// </summary>
        SignatureSignDocument GetByFinalMd5(string md5);
    }
}
