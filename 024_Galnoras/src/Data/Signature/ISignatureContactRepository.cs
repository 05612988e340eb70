/*
 * Contact repository that adds a paged user search, a guid lookup and an email-exists check. The
 * search filters default to null, orderAsc defaults to true and useAnd defaults to false. The
 * email check takes a contact guid alongside the user and email.
 */
using Galnoras.Common;
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureContactRepository : IRepository<SignatureContact>
    {
        PagedResult<SignatureContact> GetForUser(long userId, int page, int itemsPerPage, string firstName = null, string lastName = null, string email = null, string orderBy = null, bool orderAsc = true, bool useAnd = false);
        SignatureContact GetByGuid(string guid);
        bool EmailExists(long userId, string email, string contactGuid);
    }
}
