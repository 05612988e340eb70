using System;
using System.Runtime.Serialization;
using Galnoras.Common;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="EchoResponse">EchoResponse</see>
    /// </summary>
    [DataContract]
    public class EchoResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EchoResult">EchoResult</see> class
        /// </summary>
        public EchoResult()
        {
        }

        /// <summary>
        /// Gets or sets the name and version of the running gateway instance
        /// </summary>
        [DataMember(Name = "version")]
        [XmlElement("version")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the current server IP address
        /// </summary>
        [DataMember(Name = "ip")]
        [XmlElement("ip")]
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the current server date and time in Javascript date format
        /// </summary>
        [DataMember(Name = "time")]
        [XmlElement("time")]
        public long TimeJS
        {
            // Time as milliseconds since DateTimeConstants.Epoch; the cast truncates, so 2.9 ms
            // after Epoch gives 2, and earlier times go negative.
            get { return (long)(Time - DateTimeConstants.Epoch).TotalMilliseconds; }
            // Inverse conversion: a value of -1000 sets Time to one second before Epoch.
            set { Time = DateTimeConstants.Epoch.AddMilliseconds(value); }
        }

        /// <summary>
        /// Gets or sets the current server date and time
        /// </summary>
        public DateTime Time { get; set; }
    }
}
