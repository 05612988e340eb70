using System;

namespace Galnoras.Data
{


    /// <summary>
    /// Represents notification entity.
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// Gets or sets notification id.
        /// </summary>
        /// <value>Notification id.</value>
        public decimal Id { get; set; }
        
        /// <summary>
        /// Gets or sets notification recipients.
        /// </summary>
        /// <value>Notification recipients.</value>
        public string Recipients { get; set; }
        
        /// <summary>
        /// Gets or sets notification subject.
        /// </summary>
        /// <value>Notification subject.</value>
        public string Subject { get; set; }
        
        /// <summary>
        /// Gets or sets notification xslt url.
        /// </summary>
        /// <value>Notification xslt url.</value>
        public string XsltUrl { get; set; }
        
        /// <summary>
        /// Gets or sets notification data.
        /// </summary>
        /// <value>Notification data.</value>
        public string Data { get; set; }
        
        /// <summary>
        /// Gets or sets notification status.
        /// </summary>
        /// <value>Notification status.</value>
        public byte? Status { get; set; }
        
        /// <summary>
        /// Gets or sets notification retry count.
        /// </summary>
        /// <value>Notification retry count.</value>
        public int RetryCount { get; set; }
        
        /// <summary>
        /// Gets or sets notification schedule date and time.
        /// </summary>
        /// <value>Notification schedule date and time.</value>
        public DateTime? ScheduledOn { get; set; }
        
        /// <summary>
        /// Gets or sets notification processing date and time.
        /// </summary>
        /// <value>Notification processing date and time.</value>
        public DateTime? ProcessedOn { get; set; }
    }
}
