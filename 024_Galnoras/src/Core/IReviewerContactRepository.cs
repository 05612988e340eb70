/*
 * Repository for ReviewerContact records, adding a per-user listing keyed by a long user id.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IReviewerContactRepository : IRepository<ReviewerContact>
    {
        ReviewerContact[] GetReviewerContacts(long userId);
    }
}
