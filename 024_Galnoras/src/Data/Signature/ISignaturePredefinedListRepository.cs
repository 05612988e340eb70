/*
 * Predefined list repository. It returns all lists for a user guid, or one list by guid.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignaturePredefinedListRepository : IRepository<SignaturePredefinedList>
    {
        SignaturePredefinedList[] GetForUser(string userGuid);
        SignaturePredefinedList GetByGuid(string guid);
    }
}
