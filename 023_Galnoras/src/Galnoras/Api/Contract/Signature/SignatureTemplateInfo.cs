using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template info
    /// </summary>
    [DataContract(Name = "signature_template")]
    public class SignatureTemplateInfo
    {
        /// <summary>
        /// Signature template info
        /// </summary>
        public SignatureTemplateInfo()
        {
        }
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Name = "id")]
        [XmlElement(ElementName="id")]
        public string Id { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name")]
        [XmlElement(ElementName="name")]
        public string Name { get; set; }
        /// <summary>
        /// Owner id
        /// </summary>
        [DataMember(Name = "ownerGuid")]
        [XmlElement(ElementName="ownerGuid")]
        public string OwnerGuid { get; set; }
        /// <summary>
        /// Reminder time
        /// </summary>
        [DataMember(Name = "reminderTime")]
        [XmlElement(ElementName="reminderTime")]
        public decimal ReminderTime { get; set; }
        /// <summary>
        /// Step expire time
        /// </summary>
        [DataMember(Name = "stepExpireTime")]
        [XmlElement(ElementName="stepExpireTime")]
        public decimal StepExpireTime { get; set; }
        /// <summary>
        /// Template expire time
        /// </summary>
        [DataMember(Name = "templateExpireTime")]
        [XmlElement(ElementName="templateExpireTime")]
        public decimal TemplateExpireTime { get; set; }
        /// <summary>
        /// Owner should sign
        /// </summary>
        [DataMember(Name = "ownerShouldSign")]
        [XmlElement(ElementName="ownereShouldSign")]
        public bool OwnerShouldSign { get; set; }
        /// <summary>
        /// Ordered signature
        /// </summary>
        [DataMember(Name = "orderedSignature")]
        [XmlElement(ElementName="orderedSignature")]
        public bool OrderedSignature { get; set; }
        /// <summary>
        /// Email subject
        /// </summary>
        [DataMember(Name = "emailSubject")]
        [XmlElement(ElementName="emailSubject")]
        public string EmailSubject { get; set; }
        /// <summary>
        /// Email body
        /// </summary>
        [DataMember(Name = "emailBody")]
        [XmlElement(ElementName="emailBody")]
        public string EmailBody { get; set; }
        /// <summary>
        /// Documents count
        /// </summary>
        [DataMember(Name = "documentsCount")]
        [XmlElement(ElementName="documentsCount")]
        public decimal DocumentsCount { get; set; }
        /// <summary>
        /// Documents pages
        /// </summary>
        [DataMember(Name = "documentsPages")]
        [XmlElement(ElementName="documentsPages")]
        public decimal DocumentsPages { get; set; }
        /// <summary>
        /// Recipients
        /// </summary>
        [DataMember(Name = "recipients")]
        [XmlArray("recipients")]
        [XmlArrayItem("recipient")]
        public SignatureTemplateRecipientInfo[] Recipients { get; set; }
        /// <summary>
        /// Water mark text
        /// </summary>
        [DataMember(Name = "waterMarkText")]
        [XmlElement(ElementName="waterMarkText")]
        public string WaterMarkText { get; set; }
        /// <summary>
        /// Water mark image
        /// </summary>
        [DataMember(Name = "waterMarkImage")]
        [XmlElement(ElementName="waterMarkImage")]
        public string WaterMarkImage { get; set; }
        /// <summary>
        /// Fields count
        /// </summary>
        [DataMember(Name = "fieldsCount")]
        [XmlElement(ElementName="fieldsCount")]
        public decimal FieldsCount { get; set; }
        /// <summary>
        /// Enable typed signature
        /// </summary>
        [DataMember(Name = "enableTypedSignature")]
        [XmlElement(ElementName="enableTypedSignature")]
        public bool EnableTypedSignature { get; set; }
        /// <summary>
        /// Enable uploaded signature
        /// </summary>
        [DataMember(Name = "enableUploadedSignature")]
        [XmlElement(ElementName="enableUploadedSignature")]
        public bool EnableUploadedSignature { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        [DataMember(Name = "tags")]
        [XmlElement(ElementName="tags")]
        public string Tags { get; set; }
    }
}
