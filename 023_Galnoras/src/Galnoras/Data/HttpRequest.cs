/*
 * Record of one received request with user id, receive time, IP address string and optional
 * referer id, plus navigation to User and Referer.
 */
using System;
namespace Galnoras.Data
{
    public class HttpRequest
    {
        public decimal Id { get; set; }

        public long UserId { get; set; }

        public System.DateTime ReceivedOn { get; set; }

        public string IpAddress { get; set; }

        public Nullable<decimal> RefererId { get; set; }

        public virtual User User { get; set; }

        public virtual Referer Referer { get; set; }
    }
}
