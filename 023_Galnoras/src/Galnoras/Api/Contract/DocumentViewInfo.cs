using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Information about document view
    /// </summary> 
    [DataContract]
    public class DocumentViewInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentViewInfo"/> class
        /// </summary>
        public DocumentViewInfo()
        {
        }

        /// <summary>
        /// Document
        /// </summary>
        [DataMember(Name = "document")]
        [XmlElement("document")]
        public DocumentInfo Document{ get; set; }

        /// <summary>
        /// Gets or sets short URL
        /// </summary>
        [DataMember(Name = "short_url")]
        [XmlElement("short_url")]
        public string ShortUrl { get; set; }

        /// <summary>
        /// Gets or sets date and time when document was shown to user
        /// </summary>
        public DateTime ViewedOn { get; set; }
        /// <summary>
        /// Gets or sets date and time when document was shown to user in popular JavaScript date format 
        /// </summary>
        [DataMember(Name = "viewed_on")]
        [XmlElement("viewed_on")]
        public long ViewedOnJS
        {
            // Whole milliseconds from DateTimeConstants.Epoch to ViewedOn; earlier dates give
            // negative numbers, and subtraction ignores DateTimeKind.
            get { return (long)(ViewedOn - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Inverse of the getter: 86400000 sets ViewedOn to one day after Epoch.
            set { ViewedOn = DateTimeConstants.Epoch.AddMilliseconds(value); }
        }
    }
}
