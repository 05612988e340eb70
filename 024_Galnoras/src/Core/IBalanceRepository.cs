/*
 * Repository contract for AccountBalance that adds lookups by decimal account id and by long user
 * id, each with its own GenerateKey format in "AccountBalances".
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IBalanceRepository : IRepository<AccountBalance>
    {

        [GenerateKey("AccountBalances", "GetAccountBalance_{0}")]
        Galnoras.Data.AccountBalance GetAccountBalance(decimal accountId);

        [GenerateKey("AccountBalances", "GetUserBalance_{0}")]
        Galnoras.Data.AccountBalance GetUserBalance(long userId);

        
    }
}
