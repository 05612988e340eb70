/*
 * Repository for Notification records, adding a Get that takes a NotificationStatus and returns an
 * array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface INotificationRepository : IRepository<Notification>
    {
        Notification[] Get(Common.NotificationStatus status);
    }
}
