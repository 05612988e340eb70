/*
 * Records one action on an envelope: when it happened, its action and log type, who did it and
 * from which remote address. Each entry is tied to its envelope by the decimal EnvelopeId.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureEnvelopeAuditLog
    {
        public decimal Id { get; set; }
        public string Guid { get; set; }
        public System.DateTime Date { get; set; }
        public decimal EnvelopeId { get; set; }
        public int ActionType { get; set; }
        /// <summary>
        /// Nullable, so an entry may name no user account, while UserName is kept as a separate
        /// string.
        /// </summary>
        public Nullable<long> UserId { get; set; }
        public string UserName { get; set; }
        public string RemoteAddress { get; set; }
        public string Details { get; set; }
        public int LogType { get; set; }
    
        public virtual SignatureEnvelope SignatureEnvelope { get; set; }
    }
}
