/*
 * Form repository. It offers guid lookups, per-user name checks and unique-name generation, a
 * paged filtered listing, and distinct creation dates by user guid and form statuses.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;
using System;
using Galnoras.Common;

namespace Galnoras.Data.Signature
{
    public interface ISignatureFormRepository : IRepository<SignatureForm>
    {
        /// <summary>
        /// Both include flags default to false, so a caller that needs participants or fields must
        /// pass true explicitly.
        /// </summary>
        SignatureForm GetByGuid(string guid, bool includeParticipants = false, bool includeFields = false);
        SignatureForm GetByGuidForParticipant(string guid, string participantGuid);
        bool IsFormNameExists(long userId, string formName);
        bool IsFormNameExists(long userId, string formName, decimal formId);
        PagedResult<SignatureForm> GetForUser(decimal id, string email, string status, int page, int itemsPerPage, string documentId = null, string date = null, string name = null, string tag = null, string orderBy = null, bool orderAsc = true);
        DateTime[] GetCreatedDatesDistinctByUserGuid(string guid, params FormStatus[] statuses);
        string GetUniqueFormName(long userId, string formName, decimal formId);
    }
}
