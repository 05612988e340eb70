using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Balance service
    /// </summary>
    public class BalanceService : ServiceBase<IBalanceRepository>, IBalanceService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BalanceService"/> class.
        /// </summary>
        /// <param name="repository">
        /// Balance repository
        /// </param>
        public BalanceService(IBalanceRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Gets the balance.
        /// </summary>
        /// <param name="balanceId">
        /// The balance id.
        /// </param>
        /// <returns>
        /// The <see cref="AccountBalance"/> with required id
        /// </returns>
        public AccountBalance GetBalance(decimal balanceId)
        {
            // This lookup uses the balance's own key, not the account or user key used by the
            // methods below.
            return _repository.Get(balanceId);
        }

        /// <summary>
        /// Gets the account balance.
        /// </summary>
        /// <param name="accountId">
        /// The account id.
        /// </param>
        /// <returns>
        /// The <see cref="AccountBalance"/>.
        /// </returns>
        public AccountBalance GetAccountBalance(decimal accountId)
        {
            // Null comes back when the account has no balance row, so callers must check for it.
            return _repository.GetAccountBalance(accountId);
        }

        /// <summary>
        /// Gets the user balance.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The <see cref="AccountBalance"/>.
        /// </returns>
        public AccountBalance GetUserBalance(long userId)
        {
            // The same null rule applies as in GetAccountBalance. Database errors arrive already
            // wrapped as GalnorasCoreException.
            return this._repository.GetUserBalance(userId);
        }

        /// <summary>
        /// Updates the balance.
        /// </summary>
        /// <param name="balance">
        /// The balance.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool UpdateBalance(AccountBalance balance)
        {
            // Null is rejected here, so the repository never receives a null entity. The bool
            // result comes straight from the repository.
            Throw.IfNull(balance, Strings.BalanceIsNull);
            return _repository.Update(balance);
        }

        /// <summary>
        /// Adds the balance.
        /// </summary>
        /// <param name="balance">
        /// The balance.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool AddBalance(AccountBalance balance)
        {
            // This uses the same null guard as UpdateBalance, before anything is added.
            Throw.IfNull(balance, Strings.BalanceIsNull);
            return _repository.Add(balance);
        }

        /// <summary>
        /// Removes the balance.
        /// </summary>
        /// <param name="balance">
        /// The balance.
        /// </param>
        /// <returns>
        /// <c>true</c> if operation success; otherwise <c>false</c>
        /// </returns>
        public bool RemoveBalance(AccountBalance balance)
        {
            // This uses the same null guard, so a null balance throws instead of reaching Remove.
            Throw.IfNull(balance, Strings.BalanceIsNull);
            return _repository.Remove(balance);
        }
    }
}
