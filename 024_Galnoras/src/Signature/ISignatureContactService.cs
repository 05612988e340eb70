/*
 * Contact management for a user. Contacts are added and updated from SignatureContactSettings,
 * deleted by guid or by entity, searched page by page and checked for existing email. The search
 * and email-check parameters match the contact repository's.
 */
using Galnoras.Data;
using Galnoras.Data.Domain.Signature;
using Galnoras.Data.Signature;
using Galnoras.Security;
using Galnoras.Utils;
using Galnoras.Utils.Parameter;
using Galnoras.Utils.Config;
using StructureMap;
using Galnoras.Common;

namespace Galnoras.Signature
{
    public interface ISignatureContactService
    {
        /// <summary>
        /// Here userId is a string, but it is a long in the listing and the email check.
        /// </summary>
        SignatureContact AddContact(string userId, SignatureContactSettings contact);
        SignatureContact UpdateContact(string userId, string contactGuid, SignatureContactSettings contact);
        void DeleteContact(string userId, string contactGuid);
        void DeleteContact(SignatureContact contact);
        PagedResult<SignatureContact> GetContactsForUser(long userId, int page, int itemsPerPage, string firstName = null, string lastName = null, string email = null, string orderBy = null, bool orderAsc = true, bool useAnd = false);
        SignatureContact GetContactByGuid(string guid);
        bool EmailExists(long userId, string email, string contactGuid);
    }
}
