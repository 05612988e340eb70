using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Holds information about user in the document user information list
    /// </summary>
    public class DocumentUserInfo : UserInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUserInfo"/> class
        /// </summary>
        public DocumentUserInfo()
        {
        }                

        private DateTime? _sharedDate;

        /// <summary>
        /// Gets or sets document sharing date 
        /// </summary>
        [DataMember(Name = "shared_date")]
        [System.Xml.Serialization.XmlElement("shared_date")]
        public long SharedDateJS
        {
            // A null SharedDate is written as 0; otherwise milliseconds since
            // DateTimeConstants.Epoch, truncated, so 1.5 seconds after it gives 1500.
            get { return (long)((SharedDate.HasValue ? SharedDate.GetValueOrDefault() : DateTimeConstants.Epoch) - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Any value, even 0, yields a non-null date, so null comes back as Epoch.
            set { SharedDate = DateTimeConstants.Epoch.AddMilliseconds(value); }
        }

        /// <summary>
        /// Gets or sets document sharing date 
        /// </summary>
        public DateTime? SharedDate
        {
            get { return _sharedDate; }
            set { _sharedDate = value; }
        }

        /// <summary>
        /// Gets or sets value indicating document status
        /// </summary>
        [DataMember(Name = "status")]
        [XmlElement("status")]
        public int Status { get; set; }

    }
}
