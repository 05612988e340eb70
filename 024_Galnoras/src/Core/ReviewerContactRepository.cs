namespace Galnoras.Core
{
    using System.Linq;

    using Galnoras.Data;

    /// <summary>
    /// The reviewer contact repository.
    /// </summary>
    public class ReviewerContactRepository : EntitiesRepository<ReviewerContact>, IReviewerContactRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewerContactRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        public ReviewerContactRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// The get reviewer contacts.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The array of reviewer contacts.
        /// </returns>
        public ReviewerContact[] GetReviewerContacts(long userId)
        {
            // Not wrapped in try/catch, so a DataException from this query reaches the caller as
            // is. A user with no contacts yields an empty array, not null.
            return _objectSet.Where(item => item.UserId == userId).ToArray();
        }
    }
}
