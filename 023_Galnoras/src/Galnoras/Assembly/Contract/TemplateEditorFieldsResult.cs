using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
    /// <summary>
    /// Represents a container for template editor fields, document words, cells and page sizes.
    /// </summary>
    [DataContract(Name = "result")]
    public class TemplateEditorFieldsResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateEditorFieldsResult"/> class.
        /// </summary>
        public TemplateEditorFieldsResult()
        {
			// Start every list empty so a result built in code serializes as empty arrays instead
			// of null or omitted elements, and callers can loop without null checks.
			// DataContractSerializer skips constructors when deserializing, so arrays absent from
			// incoming data stay null there.
			this.Cells = new DocumentCell[]{};
            Fields = new TemplateEditorField[]{};
            Pages = new SizeF[]{};
            this.Words = new DocumentWord[]{};
        }
        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        [XmlArray("fields")]
        [XmlArrayItem("field")]
        [DataMember(Name = "fields")]
        public TemplateEditorField[] Fields { get; set; }
        /// <summary>
        /// Document words
        /// </summary>
        [XmlArrayItem("word")]
        [XmlArray("words")]
        [DataMember(Name = "words")]
        public DocumentWord[] Words { get; set; }
        /// <summary>
        /// Excel cells
        /// </summary>
        [DataMember(Name = "cells")]
        [XmlArrayItem("cell")]
        [XmlArray("cells")]
        public DocumentCell[] Cells { get; set; }
        /// <summary>
        /// Document page sizes
        /// </summary>
        [DataMember(Name = "pageSizes")]
        [XmlArrayItem("pageSize")]
        [XmlArray("pageSizes")]
        public SizeF[] Pages { get; set; }
    }    
}
