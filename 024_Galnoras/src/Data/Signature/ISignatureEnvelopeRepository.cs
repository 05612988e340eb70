/*
 * Envelope repository. It offers a paged listing for an owner or for a recipient with string
 * filters and ordering, per-user name checks and unique-name generation, and guid and status
 * lookups. It also gives distinct created and updated dates, and finds envelopes and recipients
 * due to expire or be reminded as of a given time.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;
using System;
using System.Linq;
using Galnoras.Common;

namespace Galnoras.Data.Signature
{
    public interface ISignatureEnvelopeRepository : IRepository<SignatureEnvelope>
    {
        PagedResult<SignatureEnvelope> GetForUser(decimal id, string email, string status, int page, int itemsPerPage, string documentId = null, string recipientEmail = null, string date = null, string name = null, string tag = null, string orderBy = null, bool orderAsc = true);
        PagedResult<SignatureEnvelope> GetForRecipient(decimal id, string email, string status, int page, int itemsPerPage, string orderBy = null, bool orderAsc = true);
        /// <summary>
        /// Returns IQueryable rather than an array, so callers can compose further filters before
        /// the query runs.
        /// </summary>
        IQueryable<SignatureEnvelope> GetByStatus(EnvelopeStatus status);
        bool IsEnvelopeNameExists(long userId, string envelopeName);
        bool IsEnvelopeNameExists(long userId, string envelopeName, decimal envelopeId);
        SignatureEnvelope GetByGuid(string envelopeId);
        DateTime[] GetCreatedDatesDistinctByUserGuid(string guid, params EnvelopeStatus[] statuses);
        DateTime[] GetUpdatedDatesDistinctByUserGuid(string guid, params EnvelopeStatus[] statuses);
        string GetUniqueEnvelopeName(long userId, string envelopeName, decimal envelopeId);
        /// <summary>
        /// The recipient queries below take the same DateTime cut-off but return recipients instead
        /// of envelopes.
        /// </summary>
        SignatureEnvelope[] GetEnvelopesToExpire(DateTime dateTime);
        SignatureEnvelopeRecipient[] GetRecipientsToExpire(DateTime dateTime);
        SignatureEnvelopeRecipient[] GetRecipientsToRemind(DateTime dateTime);
    }
}
