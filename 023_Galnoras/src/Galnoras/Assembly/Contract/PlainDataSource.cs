/*
 * Pairs a names array with a values array and merge options, rooted at plain_ds.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Contract
{
	[DataContract(Name = "plain_ds")]
	[XmlRoot("plain_ds", Namespace = "")]
	public class PlainDataSource
	{
		public PlainDataSource()
		{}

		/// <summary>
		/// The data-contract member uses the singular name, while XML wraps the items in names;
		/// Values follows the same pattern.
		/// </summary>
		[XmlArray("names")]
		[XmlArrayItem("name")]
		[DataMember(Name = "name")]
		public string[] Names { get; set; }

		[XmlArray("values")]
		[XmlArrayItem("value")]
		[DataMember(Name = "value")]
		public string[] Values { get; set; }

		[XmlElement("options")]
		[DataMember(Name = "options")]
		public MergeOptions Options { get; set; }
	}
}
