using System;
using System.Data;
using System.Linq;
using System.Data.Objects;

using Galnoras.Data;
using Galnoras.Core.Exceptions;
using Galnoras.Utils;


using Galnoras.Data.Core.Common;


namespace Galnoras.Core
{
	/// <summary>
	/// Represents referer repository.
	/// </summary>
	public class RefererRepository : EntitiesRepository<Referer>, IRefererRepository
	{
		#region construction

		/// <summary>
		/// Initializes a new instance of the <see cref="RefererRepository"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public RefererRepository(ISazaldeTorb context)
			: base(context)
		{
		}

		#endregion

		#region Implementations of IRefererRepository

		/// <summary>
		/// Finds the name of the specified.
		/// </summary>
		/// <param name="name">The name.</param>
        /// <param name="version">Product version</param>
		/// <returns>
		/// Referer
		/// </returns>
		public Referer Find(string name, string version)
		{
			try
			{
				// Only the argument is lowercased, so a stored Name matches only when it equals
				// that lowercase form under the database's comparison rules. A null or empty
				// version matches any version, and the first row found is returned.
				return _context
					.Referers
					.FirstOrDefault(x => x.Name == name.ToLower() && (string.IsNullOrEmpty(version) || x.Version == version));
			}
			catch (DataException de)
			{
				throw new GalnorasCoreException("Error while executing Find referer operation.", de);
			}
		}

		/// <summary>
		/// Gets the referers.
		/// </summary>
		public Referer[] GetReferers()
		{
			try
			{
				// Loads every referer with no filter or ordering.
				return _context.Referers.ToArray();
			}
			catch (DataException de)
			{
				throw new GalnorasCoreException("Error while executing GetReferers operation.", de);
			}
		}

		#endregion
	}
}
