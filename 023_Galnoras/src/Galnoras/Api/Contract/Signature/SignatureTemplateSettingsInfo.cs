using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract.Signature
{
    /// <summary>
    /// Represents signature template settings info
    /// </summary>
    [DataContract(Name = "signature_template_settings_info")]
    public class SignatureTemplateSettingsInfo
    {
        /// <summary>
        /// Defaults used when a caller leaves these members out: reminder 1, step expiry 3,
        /// template expiry 6. A settings object built with no values set therefore carries 1, 3 and
        /// 6, while the matching members of SignatureTemplateInfo start at 0. As with any field
        /// initializer, these apply only when the constructor runs. XmlSerializer runs it.
        /// DataContractSerializer and DataContractJsonSerializer do not, so a missing member read
        /// by them comes back as 0. The nullable signature flags below instead stay null when
        /// absent, which keeps "not sent" apart from false.
        /// </summary>
        private decimal _reminderTime = 1;
        /// <summary>
        /// Step expiry defaults to 3. Keep it next to the other two defaults so they read as one
        /// set.
        /// </summary>
        private decimal _stepExpireTime = 3;
        /// <summary>
        /// Template expiry defaults to 6.
        /// </summary>
        private decimal _templateExpireTime = 6;

        /// <summary>
        /// Signature template settings info
        /// </summary>
        public SignatureTemplateSettingsInfo()
        {
        }

        /// <summary>
        /// Owner should sign
        /// </summary>
        [DataMember(Name = "ownerShouldSign")]
        [XmlElement(ElementName="ownerShouldSign")]
        public bool OwnerShouldSign { get; set; }
        /// <summary>
        /// Ordered Signature
        /// </summary>
        [DataMember(Name = "orderedSignature")]
        [XmlElement(ElementName="orderedSignature")]
        public bool OrderedSignature { get; set; }
        /// <summary>
        /// Reminder time
        /// </summary>
        [DataMember(Name = "reminderTime")]
        [XmlElement(ElementName="reminderTime")]
        public decimal ReminderTime { get { return _reminderTime; } set { _reminderTime = value; } }
        /// <summary>
        /// Step expire time
        /// </summary>
        [DataMember(Name = "stepExpireTime")]
        [XmlElement(ElementName="stepExpireTime")]
        public decimal StepExpireTime { get { return _stepExpireTime; } set { _stepExpireTime = value; } }
        /// <summary>
        /// Template expire time
        /// </summary>
        [DataMember(Name = "templateExpireTime")]
        [XmlElement(ElementName="templateExpireTime")]
        public decimal TemplateExpireTime { get { return _templateExpireTime; } set { _templateExpireTime = value; } }
        /// <summary>
        /// Email subject
        /// </summary>
        [DataMember(Name = "emailSubject")]
        [XmlElement(ElementName="emailSubject")]
        public string EmailSubject { get; set; }
        /// <summary>
        /// Email Body
        /// </summary>
        [DataMember(Name = "emailBody")]
        [XmlElement(ElementName="emailBody")]
        public string EmailBody { get; set; }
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
        /// Enable typed signature
        /// </summary>
        [DataMember(Name = "enableTypedSignature")]
        [XmlElement(ElementName="enableTypedSignature")]
        public bool? EnableTypedSignature { get; set; }
        /// <summary>
        /// Enable uploaded signature
        /// </summary>
        [DataMember(Name = "enableUploadedSignature")]
        [XmlElement(ElementName="enableUploadedSignature")]
        public bool? EnableUploadedSignature { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        [DataMember(Name = "tags")]
        [XmlElement(ElementName="tags")]
        public string Tags { get; set; }
    }
}
