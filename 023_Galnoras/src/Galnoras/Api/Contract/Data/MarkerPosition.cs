using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing;

namespace Galnoras.Api.Contract.Data
{
	/// <summary>
	/// Holds a marker information about inserted annotation on the rendered page of document
	/// </summary>
	[DataContract(Name = "marker")]
	public class MarkerPosition
	{
		/// <summary>
		/// Gets or sets marker position
		/// </summary>
		[DataMember(Name = "position")]
		[XmlElement("position")]
		public Point Position { get; set; }

		/// <summary>
		/// Gets or sets anchor page number on which marker will be showed
		/// </summary>
		[DataMember(Name = "page")]
		[XmlElement("page")]
		public int? PageNumber { get; set; }
	}
}
