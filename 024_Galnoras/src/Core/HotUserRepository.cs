using System.Linq;

using Galnoras.Core.Exceptions;
using Galnoras.Data;

namespace Galnoras.Core
{
	/// <summary>
	/// Hot User Repository
	/// </summary>
	public class HotUserRepository : EntitiesRepository<HotUser>, IHotUserRepository
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HotUserRepository"/> class.
		/// </summary>
		/// <param name="context">Reference to database</param>
		public HotUserRepository(ISazaldeTorb context) : base(context) { }

		/// <summary>
		/// Gets the hot users.
		/// </summary>
		/// <returns>
		/// The <see cref="HotUser"/>.
		/// </returns>
		public HotUser[] Get()
		{
			try
			{
				// Every hot user is loaded, with no filter. A data-layer failure is rethrown as
				// GalnorasCoreException with the original error as the inner exception.
				return _objectSet.ToArray();
			}
			catch (System.Data.DataException error)
			{
				throw new GalnorasCoreException(Resources.Application_HotUserRepository_ErrorGetting,error);
			}
		}

	}

}
