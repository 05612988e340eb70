using System.Runtime.Serialization;
using Galnoras.Common;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
	/// <summary>
	/// Document hyperlink with destination page number
	/// </summary>
	public class DocumentHyperlink
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentHyperlink"/> object
		/// </summary>
		public DocumentHyperlink()
		{
		}

		/// <summary>
		/// Get or set the hyperlink page number
		/// </summary>
        [XmlElement("page")]
        [DataMember(Name = "page")]
        public int PageNumber { get; set; }
        
        /// <summary>
        /// Get or set the hyperlink target page number
        /// </summary>
        [XmlElement("toPage")]
        [DataMember(Name = "toPage")]
        public int? TargetPage { get; set; }

		/// <summary>
		/// Gets or sets the hyperlink url
		/// </summary>
        [XmlElement("url")]
        [DataMember(Name = "url")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the hyperlink bounds
        /// </summary>
        [DataMember(Name = "rect")]
        [System.Xml.Serialization.XmlElement("rect")]
        public Rectangle Bounds { get; set; }
    }
}
