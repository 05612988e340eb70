using Galnoras.Api.Contract;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{

    [DataContract(Name = "field")]
    public class TemplateEditorField : IEquatable<TemplateEditorField>
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public TemplateEditorField() { }

        /// <summary>
        /// Template editor field id
        /// </summary>
        [XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Template editor field value.
        /// </summary>
        [XmlElement("defaultValue")]
        [DataMember(Name = "defaultValue")]
        public string Value { get; set; }

        /// <summary>
        /// Template editor field type.
        /// </summary>
        [DataMember(Name = "fieldtype")]
        [XmlElement("fieldtype")]
        public TemplateEditorFieldType FieldType { get; set; }

        /// <summary>
        /// Template editor field page number
        /// </summary>
        [XmlElement("page")]
        [DataMember(Name = "page")]
        public int PageNumber { get; set; }


        /// <summary>
        /// Template editor field rectangle.
        /// </summary>
        [XmlElement("rect")]
        [DataMember(Name = "rect")]
        public Rectangle? Rect { get; set; }

        /// <summary>
        /// Template editor field selection postion
        /// </summary>
        [XmlElement("selectionPosition")]
        [DataMember(Name = "selectionPosition")]
        public int SelectionPosition { get; set; }

        /// <summary>
        /// Template editor field selection length.
        /// </summary>
        [XmlElement("selectionLength")]
        [DataMember(Name = "selectionLength")]
        public int SelectionLength { get; set; }

        /// <summary>
        /// Template editor field acceptable values.
        /// </summary>
        [XmlArrayItem("value")]
        [XmlArray("acceptableValues")]
        [DataMember(Name = "acceptableValues")]
        public string[] AcceptableValues { get; set; }

        /// <summary>
        /// Template editor field options.
        /// </summary>
        [DataMember(Name = "options")]
        [XmlArray("options")]
        [XmlArrayItem("value")]
        public TemplateEditorFieldOption[] Options { get; set; }

        /// <summary>
        /// Template editor field style.
        /// </summary>
        [XmlElement("style")]
        [DataMember(Name = "style")]
        public TemplateEditorFieldStyle Style { get; set; }

        /// <summary>
        /// Field is a table marker.
        /// </summary>
        [DataMember(Name = "isTableMarker")]
        [XmlElement("isTableMarker")]
        public bool IsTableMarker { get; set; }

        /// <summary>
        /// Table number.
        /// </summary>
        [DataMember(Name = "tableNumber")]
        [XmlElement("tableNumber")]
        public int TableNumber { get; set; }

        /// <summary>
        /// Row number in a table.
        /// </summary>
        [DataMember(Name = "tableRow")]
        [XmlElement("tableRow")]
        public int TableRowNumber { get; set; }

        /// <summary>
        /// Column number in a table.
        /// </summary>
        [DataMember(Name = "tableColumn")]
        [XmlElement("tableColumn")]
        public int TableColumnNumber { get; set; }

        /// <summary>
        /// Table cell number.
        /// </summary>
        [DataMember(Name = "tableCell")]
        [XmlElement("tableCell")]
        public int TableCellNumber { get; set; }

        #region IEquatable<TemplateEditorField> Members

        /// <summary>
        /// Identity is the name alone, compared ordinally and ignoring case: "Total" equals "TOTAL"
        /// whatever their page, position or value. Two fields with null names are also equal.
        /// List&lt;T&gt;.Contains and IndexOf use this comparison through
        /// EqualityComparer&lt;T&gt;.Default.
        /// </summary>
        public bool Equals(TemplateEditorField other)
        {
            return other != null && String.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
