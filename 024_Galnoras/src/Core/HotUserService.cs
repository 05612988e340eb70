using System;
using Galnoras.Data;

namespace Galnoras.Core
{
	/// <summary>
	/// Hot User Service
	/// </summary>
	public class HotUserService : ServiceBase<IHotUserRepository>, IHotUserService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HotUserService"/> class.
		/// </summary>
		/// <param name="repository">
		/// Reference to hot user repository.
		/// </param>
		public HotUserService(IHotUserRepository repository) : base(repository)
		{ }

		/// <summary>
		/// Adds the hot user.
		/// </summary>
		/// <param name="item">Item to add</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool AddHotUser(HotUser item)
		{
			// Through this service hot users are read-only. Add, remove, update and get-by-id
			// always throw, and only GetHotUsers returns data.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes the hot user.
		/// </summary>
		/// <param name="item">Item to remove</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool RemoveHotUser(HotUser item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Updates the hot users.
		/// </summary>
		/// <param name="item">Item to update</param>
		/// <returns>
		/// True or false
		/// </returns>
		public bool UpdateHotUser(HotUser item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets the hot user.
		/// </summary>
		/// <param name="id">
		/// The hot user identifier.
		/// </param>
		/// <returns>
		/// Hot user <see cref="HotUser"/> 
		/// </returns>
		public HotUser GetHotUser(decimal id)
		{
			// Looking up a single hot user by id is not supported either. Callers must fetch the
			// full array from GetHotUsers.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets all hot users
		/// </summary>
		/// <returns>
		/// Array of hot users
		/// </returns>
		public HotUser[] GetHotUsers()
		{
			// A data failure arrives here as GalnorasCoreException from the repository.
			return _repository.Get();
		}

	}

}
