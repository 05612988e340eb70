/*
 * Repository contract for AuthenticationToken that adds a lookup by token string, with GenerateKey
 * arguments "AuthenticationTokens" and "GetFindToken_{0}".
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAuthenticationTokenRepository : IRepository<AuthenticationToken>
    {

        [GenerateKey("AuthenticationTokens", "GetFindToken_{0}")]
        Galnoras.Data.AuthenticationToken FindToken(string token);

        
    }
}
