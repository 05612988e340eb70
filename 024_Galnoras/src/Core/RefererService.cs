using System;
using System.Collections.Generic;
using Galnoras.Data;
using Galnoras.Utils;

using Galnoras.Data.Core.Common;
using Galnoras.Auxiliary;


namespace Galnoras.Core
{
	/// <summary>
	/// Represents referer service.
	/// </summary>
	public class RefererService : ServiceBase<IRefererRepository>, IRefererService
	{
		#region construction

		/// <summary>
		/// Initializes a new instance of the <see cref="RefererService"/> class.
		/// </summary>
		/// <param name="repository">The repository.</param>
		public RefererService(IRefererRepository repository)
			: base(repository)
		{
		}

		#endregion

		#region Implementations of IRefererService

		/// <summary>
		/// Adds the referer.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// true if addition was success
		/// </returns>
		/// <exception cref="System.ArgumentNullException">item</exception>
		public bool AddReferer(Referer item)
		{
			// The guard runs before the repository is called, so a null item never reaches Add.
			Throw.IfNull(item, "item");

			return _repository.Add(item);
		}

		/// <summary>
		/// Removes the referer.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// true if removal was success
		/// </returns>
		/// <exception cref="System.ArgumentNullException">item</exception>
		public bool RemoveReferer(Referer item)
		{
			Throw.IfNull(item, "item");

			return _repository.Remove(item);
		}

		/// <summary>
		/// Updates the referer.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// true if update was success
		/// </returns>
		/// <exception cref="System.ArgumentNullException">item</exception>
		public bool UpdateReferer(Referer item)
		{
			Throw.IfNull(item, "item");

			return _repository.Update(item);
		}

		/// <summary>
		/// Gets the referer.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>
		/// Referer
		/// </returns>
		/// <exception cref="System.ArgumentException">id</exception>
		public Referer GetReferer(decimal id)
		{
			// The guard keeps ids that are not greater than zero from reaching the repository
			// lookup.
			Throw.IfNotGreater(id, 0, "id");

			return _repository.Get(id);
		}

		/// <summary>
		/// Finds the name of the specified.
		/// </summary>
		/// <param name="name">The name.</param>
        /// <param name="version">Product version</param>
		/// <exception cref="System.ArgumentNullException">name</exception>
		public Referer Find(string name, string version)
		{
			// The name is guarded because the repository lowercases it. The version is not
			// checked, because a null or empty version means any version there.
			Throw.IfNull(name, "name");

			return _repository.Find(name, version);
		}

		/// <summary>
		/// Gets the referers.
		/// </summary>
		public Referer[] GetReferers()
		{
			// Returns all referers unfiltered, the same as the repository.
			return _repository.GetReferers();
		}

		#endregion
	}
}
