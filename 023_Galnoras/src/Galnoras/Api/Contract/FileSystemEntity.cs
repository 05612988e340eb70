using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Common;
using Galnoras.Swagger.Attributes;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Common item type for document and folder resources
    /// </summary>
    [DataContract]
    public class FileSystemEntity
    {
        /// <summary>
        /// Gets or sets unique resource numeric identifier
        /// </summary>
        /// <value>The id.</value>
        [XmlElement("id")]
        [DataMember(Name = "id")]
        public decimal Id { get; set; }

        /// <summary>
        /// Gets or sets unique resource string identifier
        /// </summary>
        /// <value>The GUI.</value>
        [XmlElement("guid")]
        [DataMember(Name = "guid")]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets folder or document name (without path)
        /// </summary>
        /// <value>The name.</value>
        [XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets access level in range from 1 to 4
        /// If this property is not set access decriptor ignores it (doesn't check).
        /// Very weak access: no read allowed (access level = 1)
        /// Weak access: view allowed only (access level = 2)
        /// Medium access: can edit (access level = 3
        /// Strong access: administrator (access level = 4)
        /// </summary>
        /// <value>The access.</value>
        [XmlElement("access")]
        [DataMember(Name = "access")]
        public AccessLevel Access { get; set; }

        /// <summary>
        /// Gets or sets object (folder or document) owner information
        /// </summary>
        /// <value>The owner.</value>
        [XmlElement("owner")]
        [DataMember(Name = "owner")]
        public UserInfo Owner { get; set; }

        /// <summary>
        /// Gets or sets folder or document sharers associated with e-mail
        /// </summary>
        /// <value>The sharers.</value>
        [XmlArray("sharers")]
        [XmlArrayItem("sharer")]
        [DataMember(Name = "sharers")]
        public UserInfo[] Sharers { get; set; }

       
        /// <summary>
        /// Gets or sets a val that shows whether this instance refers to a directory or not
        /// </summary>
        /// <value>The is directory.</value>
        [XmlElement("dir")]
        [DataMember(Name = "dir")]
        public bool IsDirectory { get; set; }

        /// <summary>
        /// Gets or sets object (folder or document) last modification date
        /// </summary>
        /// <value>The date modified.</value>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Gets or sets object (folder or document) creation date
        /// </summary>
        /// <value>The date created.</value>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets object (folder or document) last modification date (as JS ticks)
        /// </summary>
        /// <value>The date modified JS.</value>
        [XmlElement("modified_on")]
        [DataMember(Name = "modified_on")]
        public long DateModifiedJS
        {
            // The getter is the wire form of DateModified, which has no DataMember, so JSON
            // carries only this count of milliseconds since Epoch.
            get
            {
                // The cast truncates fractional milliseconds toward zero, so 1.5 s plus 0.7 ms
                // after Epoch gives 1500. A date before Epoch gives a negative number. The
                // subtraction ignores DateTimeKind on both sides.
                return (long)(this.DateModified - DateTimeConstants.Epoch).TotalMilliseconds;
            }
            set
            {
                // The result keeps the Kind of Epoch. A value beyond the DateTime range throws
                // ArgumentOutOfRangeException.
                this.DateModified = DateTimeConstants.Epoch.AddMilliseconds(value);
            }
        }

        /// <summary>
        /// Gets or sets object (folder or document) creation date (as JS ticks)
        /// </summary>
        /// <value>The date created JS.</value>
        [XmlElement("created_on")]
        [DataMember(Name = "created_on")]
        public long DateCreatedJS
        {
            get
            {
                // This is the same conversion as DateModifiedJS: whole milliseconds, truncated
                // toward zero, and negative before Epoch.
                return (long)(this.DateCreated - DateTimeConstants.Epoch).TotalMilliseconds;
            }
            set
            {
                // This replaces DateCreated outright, and ticks below a millisecond are not
                // restored after a round trip.
                this.DateCreated = DateTimeConstants.Epoch.AddMilliseconds(value);
            }
        }
    }
}
