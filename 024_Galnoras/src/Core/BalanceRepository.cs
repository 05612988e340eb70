using System.Linq;
using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Balance repository
    /// </summary>
    public class BalanceRepository : EntitiesRepository<AccountBalance>, IBalanceRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BalanceRepository"/> class.
        /// </summary>
        /// <param name="context">
        /// Data context
        /// </param>
        public BalanceRepository(ISazaldeTorb context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets the balance details.
        /// </summary>
        /// <param name="accountId">
        /// The account id.
        /// </param>
        /// <returns>
        /// The <see cref="AccountBalance"/>.
        /// </returns>
        public AccountBalance GetAccountBalance(decimal accountId)
        {
            // Entity Framework's provider errors derive from DataException, so they are rethrown
            // as GalnorasCoreException with the original kept as the inner exception. Other
            // exception types pass through unchanged.
            try
            {
                // The balance is reached through the account's AccountBalanceId, so an unknown
                // account or one without a balance yields null. FirstOrDefault runs the query
                // here, inside the try, which is what lets database errors be wrapped.
                var result = (from balance in _context.AccountBalances
                              join account in _context.Accounts on balance.Id equals account.AccountBalanceId
                              where account.Id == accountId
                              select balance).FirstOrDefault();
                return result;
            }
            catch (System.Data.DataException ex)
            {
                throw new GalnorasCoreException(Strings.PageErrorMessage, ex);
            }
        }

        /// <summary>
        /// Gets the user balance details.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The <see cref="AccountBalance"/>.
        /// </returns>
        public AccountBalance GetUserBalance(long userId)
        {
            try
            {
                // This is the same join with one more hop from user to account. A user with no
                // account, or an account with no balance, yields null.
                var result = (from balance in _context.AccountBalances
                              join account in _context.Accounts on balance.Id equals account.AccountBalanceId
                              join user in _context.Users on account.Id equals user.AccountId
                              where user.Id == userId
                              select balance).FirstOrDefault();
                return result;
            }
            catch (System.Data.DataException ex)
            {
                throw new GalnorasCoreException(Strings.PageErrorMessage, ex);
            }
        }
    }
}
