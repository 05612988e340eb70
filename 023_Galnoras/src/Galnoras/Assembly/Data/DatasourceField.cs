using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Galnoras.Api.Contract;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Represents a field from a datasource.
    /// </summary>
    [DataContract]
    public class DatasourceField : ICloneable
    {
        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the values under the field.
        /// </summary>
        /// <value>
        /// The values of the field.
        /// </value>
        [DataMember(Name = "values")]
        [XmlElement("values")]
        public string[] Values { get; set; }

        /// <summary>
        /// Gets or sets the content type for image datasource field.
        /// </summary>
        /// <value>
        /// The content type.
        /// </value>
        [DataMember(Name = "contentType")]
        [XmlElement("contentType")]
        public string ContentType { get; set; }

        /// <summary>
        /// Gets or sets the field type.
        /// </summary>
        /// <value>
        /// The type of the field.
        /// </value>
        [DataMember(Name = "type")]
        [XmlElement("type")]
        public DatasourceFieldType Type { get; set; }
        
        /// <summary>
        /// Gets or sets the nested datasource fields.
        /// </summary>
        /// <value>
        /// The nested fields.
        /// </value>
        [DataMember(Name = "nested_fields")]
        [XmlElement("nested_fields")]
        public DatasourceField[] NestedFields { get; set; }

        /// <summary>
        /// Gets or sets the name of the region.
        /// </summary>
        /// <value>
        /// The name of the region.
        /// </value>
        [DataMember(Name = "regionName")]
        [XmlElement("regionName")]
        public string RegionName { get; set; }

        /// <summary>
        /// Gets or sets the dimension for image datasource field.
        /// </summary>
        /// <value>
        /// The image dimension.
        /// </value>
        [DataMember(Name = "dimension")]
        [XmlElement("dimension")]
        public Dimension? Dimension { get; set; }

        /// <summary>
        /// Clones the DatasourceField instance without nested fields.
        /// </summary>
        /// <returns>Cloned DatasourceField.</returns>
        public object Clone()
        {
            // MemberwiseClone is shallow. The clone shares the same Values array with the
            // original, so changing an element of Values in one shows in the other. Dimension, a
            // nullable struct, is copied by value.
            var clone = (DatasourceField)this.MemberwiseClone();
            // Only the clone's NestedFields is cleared and the original keeps its nested fields.
            // Callers get a flat copy and must rebuild any nesting themselves.
            clone.NestedFields = null;

            return clone;
        }
    }
}
