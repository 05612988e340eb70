/*
 * Settings a caller supplies for a signature form: name, final file name fields, watermark,
 * notification, permission and signature option switches, and tags. It mirrors a subset of
 * SignatureFormInfo with the same element names, but leaves out identifiers, counts and status.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// The contract name only affects data-contract output. Under XmlSerializer, the element name
    /// comes from the containing property or root.
    /// </summary>
    [DataContract(Name = "signature_form_settings")]
    public class SignatureFormSettingsInfo
    {
        public SignatureFormSettingsInfo()
        {
           
        }

        [DataMember(Name = "name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// This is a single string here, whereas SignatureFormInfo exposes the same name as a
        /// string array.
        /// </summary>
        [DataMember(Name = "fieldsInFinalFileName")]
        [XmlElement("fieldsInFinalFileName")]
        public string FieldsInFinalFileName { get; set; }

        /// <summary>
        /// Plain bool settings cannot express absence, so an omitted element reads as false.
        /// </summary>
        [XmlElement("canParticipantDownloadForm")]
        [DataMember(Name = "canParticipantDownloadForm")]
        public bool CanParticipantDownloadForm { get; set; }

        /// <summary>
        /// Watermark values are plain strings; nothing here checks their content.
        /// </summary>
        [DataMember(Name = "waterMarkText")]
        [XmlElement("waterMarkText")]
        public string WaterMarkText { get; set; }

        [DataMember(Name = "waterMarkImage")]
        [XmlElement("waterMarkImage")]
        public string WaterMarkImage { get; set; }

        [DataMember(Name = "notifyOwnerOnSign")]
        [XmlElement("notifyOwnerOnSign")]
        public bool NotifyOwnerOnSign { get; set; }

        [DataMember(Name = "attachSignedDocument")]
        [XmlElement("attachSignedDocument")]
        public bool AttachSignedDocument { get; set; }

        [DataMember(Name = "notifyOtherOnSign")]
        [XmlElement("notifyOtherOnSign")]
        public string NotifyOtherOnSign { get; set; }

        [XmlElement("canParticipantPrintForm")]
        [DataMember(Name = "canParticipantPrintForm")]
        public bool CanParticipantPrintForm { get; set; }

        [DataMember(Name = "requireUserAuthForSign")]
        [XmlElement("requireUserAuthForSign")]
        public bool RequireUserAuthForSign { get; set; }

        [XmlElement("requestUserAuthByPhoto")]
        [DataMember(Name = "requestUserAuthByPhoto")]
        public bool RequestUserAuthByPhoto { get; set; }

        /// <summary>
        /// These three are nullable, so a sender can leave them unset. XmlSerializer omits a null
        /// element, and DataContractSerializer writes it as nil by default.
        /// </summary>
        [DataMember(Name = "enableTypedSignature")]
        [XmlElement("enableTypedSignature")]
        public bool? EnableTypedSignature { get; set; }

        [XmlElement("enableUploadedSignature")]
        [DataMember(Name = "enableUploadedSignature")]
        public bool? EnableUploadedSignature { get; set; }

        [XmlElement("requireUserIdentityValidation")]
        [DataMember(Name = "requireUserIdentityValidation")]
        public bool? RequireUserIdentityValidation { get; set; }

        [DataMember(Name = "canBeCommented")]
        [XmlElement("canBeCommented")]
        public bool CanBeCommented { get; set; }

        [DataMember(Name = "showParticipantCommentInSignedDocument")]
        [XmlElement("showParticipantCommentInSignedDocument")]
        public bool ShowParticipantCommentInSignedDocument { get; set; }

        /// <summary>
        /// Tags travel as one string, matching SignatureFormInfo.Tags.
        /// </summary>
        [DataMember(Name = "tags")]
        [XmlElement("tags")]
        public string Tags { get; set; }
    }
}
