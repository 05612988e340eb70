/*
 * Describes one signature form as the API returns it: identity, owner and template references,
 * counters, participant permissions, notification and watermark settings. Each property carries
 * matching DataMember and XmlElement names, so DataContractSerializer and XmlSerializer produce
 * the same element names. Renaming one attribute without the other makes the two formats diverge.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// The contract name applies only to data-contract output. XmlSerializer takes the element name
    /// from the property that holds this object, such as form or forms.
    /// </summary>
    [DataContract(Name = "signature_form")]
    public class SignatureFormInfo
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances when reading;
        /// DataContractSerializer creates instances without calling it.
        /// </summary>
        public SignatureFormInfo()
        {

        }

        [DataMember(Name = "id")]
        [XmlElement("id")]
        public string Id { get; set; }

        [XmlElement("name")]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [XmlElement("ownerGuid")]
        [DataMember(Name = "ownerGuid")]
        public string OwnerGuid { get; set; }

        [DataMember(Name = "templateGuid")]
        [XmlElement("templateGuid")]
        public string TemplateGuid { get; set; }

        /// <summary>
        /// Timestamps here are plain strings, so serialization does no date parsing or format
        /// check.
        /// </summary>
        [XmlElement("createdTimeStamp")]
        [DataMember(Name = "createdTimeStamp")]
        public string CreatedTimeStamp { get; set; }

        /// <summary>
        /// This is a non-nullable value type, so a missing element leaves it at zero, which cannot
        /// be told apart from an explicit zero.
        /// </summary>
        [XmlElement("status")]
        [DataMember(Name = "status")]
        public short Status { get; set; }

        [DataMember(Name = "statusDateTime")]
        [XmlElement("statusDateTime")]
        public string StatusDateTime { get; set; }

        /// <summary>
        /// These counts and FieldsCount are decimal rather than integer, so they accept fractional
        /// values when read.
        /// </summary>
        [XmlElement("documentsCount")]
        [DataMember(Name = "documentsCount")]
        public decimal DocumentsCount { get; set; }

        [XmlElement("documentsPages")]
        [DataMember(Name = "documentsPages")]
        public decimal DocumentsPages { get; set; }

        [DataMember(Name = "participantsCount")]
        [XmlElement("participantsCount")]
        public decimal ParticipantsCount { get; set; }

        /// <summary>
        /// XmlElement on an array makes XmlSerializer write one fieldsInFinalFileName element per
        /// entry with no wrapper, unlike the XmlArray properties elsewhere.
        /// </summary>
        [DataMember(Name = "fieldsInFinalFileName")]
        [XmlElement("fieldsInFinalFileName")]
        public string[] FieldsInFinalFileName { get; set; }

        /// <summary>
        /// The boolean switches default to false, so an input that omits one reads the same as an
        /// input that sends false.
        /// </summary>
        [DataMember(Name = "canParticipantDownloadForm")]
        [XmlElement("canParticipantDownloadForm")]
        public bool CanParticipantDownloadForm { get; set; }

        [DataMember(Name = "waterMarkText")]
        [XmlElement("waterMarkText")]
        public string WaterMarkText { get; set; }

        [XmlElement("waterMarkImage")]
        [DataMember(Name = "waterMarkImage")]
        public string WaterMarkImage { get; set; }

        [DataMember(Name = "fieldsCount")]
        [XmlElement("fieldsCount")]
        public decimal FieldsCount { get; set; }

        [XmlElement("notifyOwnerOnSign")]
        [DataMember(Name = "notifyOwnerOnSign")]
        public bool NotifyOwnerOnSign { get; set; }

        [XmlElement("attachSignedDocument")]
        [DataMember(Name = "attachSignedDocument")]
        public bool AttachSignedDocument { get; set; }

        /// <summary>
        /// Unlike NotifyOwnerOnSign, this is a string, not a flag.
        /// </summary>
        [XmlElement("notifyOtherOnSign")]
        [DataMember(Name = "notifyOtherOnSign")]
        public string NotifyOtherOnSign { get; set; }

        [DataMember(Name = "canParticipantPrintForm")]
        [XmlElement("canParticipantPrintForm")]
        public bool CanParticipantPrintForm { get; set; }

        [XmlElement("requireUserAuthForSign")]
        [DataMember(Name = "requireUserAuthForSign")]
        public bool RequireUserAuthForSign { get; set; }

        [DataMember(Name = "requestUserAuthByPhoto")]
        [XmlElement("requestUserAuthByPhoto")]
        public bool RequestUserAuthByPhoto { get; set; }

        [DataMember(Name = "enableTypedSignature")]
        [XmlElement("enableTypedSignature")]
        public bool EnableTypedSignature { get; set; }

        [DataMember(Name = "enableUploadedSignature")]
        [XmlElement("enableUploadedSignature")]
        public bool EnableUploadedSignature { get; set; }

        [DataMember(Name = "requireUserIdentityValidation")]
        [XmlElement("requireUserIdentityValidation")]
        public bool RequireUserIdentityValidation { get; set; }

        [DataMember(Name = "canBeCommented")]
        [XmlElement("canBeCommented")]
        public bool CanBeCommented { get; set; }

        [XmlElement("showParticipantCommentInSignedDocument")]
        [DataMember(Name = "showParticipantCommentInSignedDocument")]
        public bool ShowParticipantCommentInSignedDocument { get; set; }

        /// <summary>
        /// Tags travel as one string here, while SignatureFormResourcesResult carries them as a
        /// string array.
        /// </summary>
        [XmlElement("tags")]
        [DataMember(Name = "tags")]
        public string Tags { get; set; }

        [XmlElement("parseFields")]
        [DataMember(Name = "parseFields")]
        public bool ParseFields { get; set; }
    }
}
