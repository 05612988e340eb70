/*
 * Carries usage figures for a subscription plan, one per feature, as nullable values, so any
 * figure can stay unset. Each property maps to the same snake_case name for both the data-contract
 * serializer and XmlSerializer. The contract has no name and there is no XmlRoot, so both
 * serializers use the class name for the type's own element.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace Galnoras.Api.Contract
{
    /// <summary>
    /// SubscriptionPlanUsageInfo
    /// </summary>
    [DataContract]
    public class SubscriptionPlanUsageInfo
    {
        /// <summary>
        /// Each attribute pair gives one wire name to both serializers. When renaming, change both
        /// names together, or the two serialized forms will stop matching.
        /// </summary>
        [DataMember(Name = "users")]
        [XmlElement("users")]
        public int? Users { get; set; }
        /// <summary>
        /// This is a long, unlike most counters here, so counts above int.MaxValue (2,147,483,647)
        /// still fit.
        /// </summary>
        [XmlElement("document_count")]
        [DataMember(Name = "document_count")]
        public long? DocumentCount { get; set; }
        [DataMember(Name = "viewer")]
        [XmlElement("viewer")]
        public int? Viewer { get; set; }
        [DataMember(Name = "signature")]
        [XmlElement("signature")]
        public int? Signature { get; set; }
        [DataMember(Name = "assembly")]
        [XmlElement("assembly")]
        public int? Assembly { get; set; }
        [DataMember(Name = "comparison")]
        [XmlElement("comparison")]
        public int? Comparison { get; set; }
        [DataMember(Name = "conversion")]
        [XmlElement("conversion")]
        public int? Conversion { get; set; }
        [DataMember(Name = "sharing")]
        [XmlElement("sharing")]
        public int? Sharing { get; set; }
        [DataMember(Name = "api")]
        [XmlElement("api")]
        public int? API { get; set; }
        /// <summary>
        /// This is one of four yes/no flags, along with watermarking, storage providers and private
        /// storage, rather than a count.
        /// </summary>
        [XmlElement("branding")]
        [DataMember(Name = "branding")]
        public bool? Branding { get; set; }        
        [DataMember(Name = "max_document_size")]
        [XmlElement("max_document_size")]
        public int? MaxDocumentSize { get; set; }
        [XmlElement("annotation")]
        [DataMember(Name = "annotation")]
        public int? Annotation { get; set; }
        /// <summary>
        /// This is also a long. A value such as 3,000,000,000 would overflow an int.
        /// </summary>
        [XmlElement("storage_space")]
        [DataMember(Name = "storage_space")]
        public long? StorageSpace { get; set; }
        [XmlElement("document_tokens")]
        [DataMember(Name = "document_tokens")]
        public int? DocumentTokens { get; set; }
        [XmlElement("watermarking")]
        [DataMember(Name = "watermarking")]
        public bool? Watermarking { get; set; }
        [XmlElement("storage_providers")]
        [DataMember(Name = "storage_providers")]
        public bool? StorageProviders { get; set; }
        [DataMember(Name = "private_storage")]
        [XmlElement("private_storage")]
        public bool? PrivateStorage { get; set; }
        [XmlElement("embeddings")]
        [DataMember(Name = "embeddings")]
        public int? Embeddings { get; set; }
    }
}
