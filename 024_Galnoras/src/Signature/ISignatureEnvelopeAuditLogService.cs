/*
 * Writes envelope audit entries with action, log type, envelope guid and client IP. The user guid
 * and details are optional, and entries are read back by user and envelope guid.
 */
using Galnoras.Data;
using Galnoras.Data.Signature;

namespace Galnoras.Signature
{
    public interface ISignatureEnvelopeAuditLogService
    {
        bool AddLog(SignatureEnvelopeAuditLogActionType actionType, SignatureAuditLogType logType, string envelopeGuid, string clientIp, string userGuid = null, string details = null);
        SignatureEnvelopeAuditLog[] GetAuditLogs(string userGuid, string envelopeGuid);
    }
}
