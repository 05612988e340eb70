/*
 * Records and removes authentication tokens keyed by claimed identifier, handing storage to the
 * repository passed to the base class. AddUserToken and RemoveToken both look the token up first
 * through FindToken, so calling AddUserToken again with the same token refreshes LastUsed instead
 * of adding a second record.
 */
namespace Galnoras.Core
{
	using System;

	using Galnoras.Data;
	using Galnoras.Auxiliary;

	public class AuthenticationTokenService : ServiceBase<IAuthenticationTokenRepository>, IAuthenticationTokenService
	{
		public AuthenticationTokenService(IAuthenticationTokenRepository repository)
			: base(repository)
		{
		}

		/// <summary>
		/// Add user token.
		/// </summary>
		public bool AddUserToken(long userId, string token)
		{
			Throw.IfNotGreater(userId, 0, "Invalid user id");
			Throw.IfNull(token, "UserToken is null");

			AuthenticationToken authenticationToken = FindToken(token);
			if (authenticationToken != null)
			{
				// update logged date
				authenticationToken.LastUsed = DateTime.Now;
				// An existing token keeps its original UserId; only LastUsed changes, even when a
				// different userId is passed.
				return _repository.Update(authenticationToken);
			}

			// LastUsed is set in local time here, as in the update branch.
			authenticationToken = new AuthenticationToken() { UserId = userId, ClaimedIdentifier = token, LastUsed = DateTime.Now };

			return _repository.Add(authenticationToken);
		}

		/// <summary>
		/// Remove token.
		/// </summary>
		public bool RemoveToken(string token)
		{
			Throw.IfNull(token, "NewEmail is null");

			AuthenticationToken authenticationToken = FindToken(token);
			return _repository.Remove(authenticationToken);
		}

		/// <summary>
		/// Finds the Authentication token by the claimed identifier.
		/// </summary>
		/// <param name="token">The claimed identifier.</param>
		/// <returns></returns>
		public AuthenticationToken FindToken(string token)
		{
			Throw.IfNull(token, "NewEmail is null");

			return _repository.FindToken(token);
		}
	}
}
