namespace Galnoras.Core
{
	using System.Data;
	using System.Linq;

	using Galnoras.Data;
	using Galnoras.Core.Exceptions;

	/// <summary>
	/// Galnoras authentication token repository class.
	/// </summary>
	public class AuthenticationTokenRepository : EntitiesRepository<AuthenticationToken>, IAuthenticationTokenRepository
	{
		public AuthenticationTokenRepository(ISazaldeTorb context) :
			base(context)
		{
		}

		/// <summary>
		/// Finds the Authentication token by the claimed identifier.
		/// </summary>
		/// <param name="token">The claimed identifier.</param>
		/// <returns></returns>
		/// <exception cref="GalnorasCoreException"></exception>
		public AuthenticationToken FindToken(string token)
		{
			try
			{
				// Returns null when no token matches. Only DataException is wrapped; other
				// exceptions pass through.
				return _objectSet.FirstOrDefault(
						item => item.ClaimedIdentifier == token
					);
			}
			catch (DataException exception)
			{
				throw new GalnorasCoreException(
					"Failed to get authentication token from database", exception);
			}
		}
	}
}
