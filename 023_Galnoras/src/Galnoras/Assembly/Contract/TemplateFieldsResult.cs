using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents a container for template fields.
    /// </summary>
    [DataContract(Name = "result")]
    public class TemplateFieldsResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateFieldsResult"/> class.
        /// </summary>
        public TemplateFieldsResult()
        { }
        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        [DataMember(Name = "fields")]
        [XmlArray("fields")]
        [XmlArrayItem("field")]
        public TemplateField[] Fields { get; set; }
    }
}
