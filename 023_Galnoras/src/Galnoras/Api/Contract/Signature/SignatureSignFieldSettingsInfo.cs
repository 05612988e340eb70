namespace Galnoras.Api.Contract.Signature
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Signature signature_sign_document_field_settings
    /// </summary>
    [DataContract(Name = "public_signature_sign_document_field_settings")]
    public class SignatureSignFieldSettingsInfo
    {
        /// <summary>
        /// Field type
        /// </summary>
        [DataMember(Name = "fieldType")]
        [System.Xml.Serialization.XmlElement("fieldType")]
        public int FieldType { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        [DataMember(Name = "data")]
        [System.Xml.Serialization.XmlElement("data")]
        public string Data { get; set; }

        /// <summary> 
        /// Gets or sets Min graph size w. 
        /// </summary> 
        [DataMember(Name = "minGraphSizeW")]
        [System.Xml.Serialization.XmlElement("minGraphSizeW")]
        public int MinGraphSizeW { get; set; }

        /// <summary> 
        /// Gets or sets Min graph size h. 
        /// </summary> 
        [DataMember(Name = "minGraphSizeH")]
        [System.Xml.Serialization.XmlElement("minGraphSizeH")]
        public int MinGraphSizeH { get; set; }

        /// <summary> 
        /// Gets or sets Locations. 
        /// </summary> 
        [DataMember(Name = "locations")]
        [System.Xml.Serialization.XmlElement("locations")]
        public List<SignatureSignFieldLocationSettingsInfo> Locations { get; set; }
    }
}
