using System.Data;
using System.Linq;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Utils;
using Galnoras.Core.Exceptions;
using System.Data.Entity;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides operations with notification objects.
    /// </summary>
    public class NotificationRepository : EntitiesRepository<Notification>, IRepository<Notification>, INotificationRepository
    {
        /// <summary>
        /// NotificationRepository constructor.
        /// </summary>
        /// <param name="context">Database context.</param>
        public NotificationRepository( ISazaldeTorb context ) : base( context )
        { }

        /// <summary>
        /// Gets notifications by specified status.
        /// </summary>
        /// <param name="status">Status to get.</param>
        /// <returns>Returns array of Notification objects.</returns>
        public Notification[] Get( NotificationStatus status )
        {
            try
            {
                // A null status is compared as 0, so asking for the status whose byte value is 0
                // also returns notifications with no status. The enum is cast to byte for the
                // comparison.
                return _objectSet.Where( o => ( o.Status ?? 0 ) == (byte)status ).ToArray();
            }
            catch (DataException ex)
            {
                // Only DataException is wrapped. Other errors propagate as they are.
                throw new GalnorasCoreException( "Failed to get notifications.", ex );
            }
        }
    }
}
