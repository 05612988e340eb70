/*
 * A named, versioned entry with an optional use count and a set of HttpRequest items, which the
 * constructor starts empty.
 */
namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class Referer
    {
        public Referer()
        {
            this.HttpRequests = new HashSet<HttpRequest>();
        }
        public decimal Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public Nullable<int> UsedCount { get; set; }
        public virtual ICollection<HttpRequest> HttpRequests { get; set; }
    }
}
