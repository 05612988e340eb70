/*
 * Audit log kinds. General is 1 and Email follows implicitly as 2.
 */
namespace Galnoras.Data.Signature
{
    public enum SignatureAuditLogType
    {
        General = 1,
        Email
    }
}
