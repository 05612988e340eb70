using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Galnoras.Assembly.Data
{
	/// <summary>
	/// Document word
	/// </summary>
	[DataContract(Name = "documentWord")]
	public class DocumentWord
	{
        /// <summary>
        /// Gets or sets the word value.
        /// </summary>
        /// <value>
        /// The word value.
        /// </value>
        [DataMember(Name = "value")]
        [XmlElement("value")]
        public string Value { get; set; }

		/// <summary>
		/// Gets or sets word position
		/// </summary>
		/// <value>
		/// Word position
		/// </value>
		[DataMember(Name = "position")]
		[XmlElement("position")]
		public int Position { get; set; }
	}
}
