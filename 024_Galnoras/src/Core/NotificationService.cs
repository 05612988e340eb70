using System;
using System.Collections.Generic;
using System.Net.Mail;
using Galnoras.Common;
using Galnoras.Data;
using Galnoras.Utils;
using Galnoras.Auxiliary;
using Newtonsoft.Json;

namespace Galnoras.Core
{
    /// <summary>
    /// Provides operations with Notification objects.
    /// </summary>
    public class NotificationService : ServiceBase<INotificationRepository>, INotificationService
    {
        /// <summary>
        /// NotificationService consructor.
        /// </summary>
        /// <param name="repository"></param>
        public NotificationService( INotificationRepository repository ) : base( repository )
        { }

        /// <summary>
        /// Adds new notification.
        /// </summary>
        /// <param name="item">Notification to add.</param>
        /// <returns></returns>
        public bool AddNotification( Notification item )
        {
            // A null notification is rejected before it reaches the repository.
            Throw.IfNull( item, "item" );

            return _repository.Add( item );
        }

        /// <summary>
        /// Removes notification.
        /// </summary>
        /// <param name="item">Notification to remove.</param>
        /// <returns></returns>
        public bool RemoveNotification( Notification item )
        {
            Throw.IfNull( item, "item" );

            return _repository.Remove( item );
        }

        /// <summary>
        /// Updates an existing notification.
        /// </summary>
        /// <param name="item">Notification to update.</param>
        /// <returns></returns>
        public bool UpdateNotification( Notification item )
        {
            Throw.IfNull( item, "item" );

            return _repository.Update( item );
        }

        /// <summary>
        /// Gets Notification by id.
        /// </summary>
        /// <param name="id">Id of a notification.</param>
        /// <returns></returns>
        public Notification GetNotification( decimal id )
        {
            // Ids must be greater than zero, so 0 and negative ids are rejected before any lookup.
            Throw.IfNotGreater( id, 0, "id" );

            return _repository.Get( id );
        }

        /// <summary>
        /// Gets notifications by given status.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public Notification[] GetNotifications( NotificationStatus status )
        {
            return _repository.Get( status );
        }

        /// <summary>
        /// Schedules new notification.
        /// </summary>
        /// <typeparam name="TData">Data type.</typeparam>
        /// <param name="subject">Subject.</param>
        /// <param name="recipients">Recipients e-mail addresses in format recipient[,more-recipients].</param>
        /// <param name="data">Data.</param>
        public void Schedule<TData>( string subject, string recipients, string templateUrl, TData data ) where TData : class
        {
            // Null, empty and whitespace-only recipient lists are rejected. The subject, template
            // URL and data are not checked here.
            if( string.IsNullOrWhiteSpace( recipients ) )
            {
                throw new ArgumentNullException( "recipients" );
            }

            // serialize data
            JsonSerializer serializer = new JsonSerializer();
            // The data is wrapped in EmailRecord before serializing, so the stored JSON is the
            // wrapper rather than the bare data object.
            string serializedData = string.Empty;
            // The writer is read with ToString before it is disposed at the end of the using
            // block.
            using( var sw = new System.IO.StringWriter() )
            {
                serializer.Serialize( sw, new EmailRecord<TData>( data ) );
                serializedData = sw.ToString();
            }

            // schedule notification
            Notification notification = new Notification
            {
                Subject = subject,
                Recipients = recipients,
                Data = serializedData,
                XsltUrl = templateUrl,
                ScheduledOn = DateTime.UtcNow
            };

            // Status is left unset. NotificationRepository.Get treats a null status as 0. The
            // result of AddNotification is not returned to the caller.
            AddNotification( notification );
        }
    }
}
