/*
 * Declares add, remove, update and lookup of Notification records, plus a generic Schedule that
 * takes a subject, a recipients string, a template URL and a data object.
 */
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface INotificationService
    {
        bool AddNotification(Notification item);

        bool RemoveNotification(Notification item);

        bool UpdateNotification(Notification item);


        Notification GetNotification(decimal id);

        Notification[] GetNotifications(NotificationStatus status);

		void Schedule<TData>(string subject, string recipients, string templateUrl, TData data) 
			where TData : class;
	}
}
