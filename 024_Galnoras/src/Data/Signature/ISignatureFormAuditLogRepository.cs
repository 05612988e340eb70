/*
 * Form audit log repository. It returns all logs for a form by decimal id, or one log by guid.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureFormAuditLogRepository : IRepository<SignatureFormAuditLog>
    {
        SignatureFormAuditLog[] GetForForm(decimal formId);
        SignatureFormAuditLog GetByGuid(string guid);
    }
}
