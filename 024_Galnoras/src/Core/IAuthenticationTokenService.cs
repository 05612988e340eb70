/*
 * Service contract for tokens. AddUserToken links a long user id to a token string, while
 * RemoveToken and FindToken work by the token string alone. Only AddUserToken carries a
 * CapacityCheck.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAuthenticationTokenService
    {

        [CapacityCheck("last_token_request_time", typeof(AuthenticationToken))]
        [Log(LogExceptionType.AddUserTokenExceptionType, true)]
        bool AddUserToken(long userId, string token);

        [Log(LogExceptionType.RemoveTokenExceptionType, true)]
        bool RemoveToken(string token);

        [Log(LogExceptionType.GetTokenByIdExceptionType, true)]
        Galnoras.Data.AuthenticationToken FindToken(string token);

        
    }
}
