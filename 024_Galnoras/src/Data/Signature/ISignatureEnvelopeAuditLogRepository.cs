/*
 * Envelope audit log repository. It returns all logs for an envelope by decimal id as an array, or
 * one log by guid.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureEnvelopeAuditLogRepository : IRepository<SignatureEnvelopeAuditLog>
    {
        SignatureEnvelopeAuditLog[] GetForEnvelope(decimal envelopeId);
        SignatureEnvelopeAuditLog GetByGuid(string guid);
    }
}
