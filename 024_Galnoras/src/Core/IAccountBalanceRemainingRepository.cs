/*
 * Repository contract for AccountBalanceRemaining records that adds a lookup by user GUID to the
 * generic IRepository operations.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAccountBalanceRemainingRepository : IRepository<AccountBalanceRemaining>
    {
        
        [GenerateKey("AccountBalanceRemainings", "{0:32}")]
        Galnoras.Data.AccountBalanceRemaining GetUserBalanceRemainings(string userGuid);

    }
}
