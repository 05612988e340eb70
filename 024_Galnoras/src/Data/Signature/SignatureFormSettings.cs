/*
 * Holds a form's options: a name, the fields used in the final file name, participant download and
 * print rights, watermark text and image, notification choices, authentication and identity flags,
 * comment options and tags. Each property is a plain get/set over a private field. The empty
 * constructor sets nothing, so every bool starts false and every string and Nullable<bool> starts
 * null.
 */
namespace Galnoras.Data.Signature
{
using System;

    public class SignatureFormSettings
    {
        private string name;
        /// <summary>
        /// FieldsInFinalFileName is one string, and how it names or separates fields is not worked
        /// out here.
        /// </summary>
        private string fieldsInFinalFileName;
        private bool canParticipantDownloadForm;
        private bool canParticipantPrintForm;
        private string waterMarkText;
        private string waterMarkImage;
        private bool notifyOwnerOnSign;
        /// <summary>
        /// NotifyOwnerOnSign is a bool, but NotifyOtherOnSign is a string whose content is whatever
        /// the caller supplies, with no parsing here.
        /// </summary>
        private string notifyOtherOnSign;
        private bool attachSignedDocument;
        private bool requireUserAuthForSign;
        private bool requestUserAuthByPhoto;
        /// <summary>
        /// These two are three-state: null, meaning not given, stays distinct from false, as in
        /// SignatureEnvelopeSettings.
        /// </summary>
        private Nullable<bool> enableTypedSignature;
        private Nullable<bool> enableUploadedSignature;
        /// <summary>
        /// RequireUserIdentityValidation is a separate flag from the two authentication flags
        /// above, and nothing here links them.
        /// </summary>
        private bool requireUserIdentityValidation;
        /// <summary>
        /// CanBeCommented is a plain bool here, starting false, whereas SignatureEnvelopeSettings
        /// holds the same option as a Nullable&lt;bool&gt; starting null.
        /// </summary>
        private bool canBeCommented;
        /// <summary>
        /// Mirrors ShowRecipientCommentInSignedDocument on envelopes under a participant name. It
        /// is set on its own and does not depend on CanBeCommented.
        /// </summary>
        private bool showParticipantCommentInSignedDocument;
        private string tags;

        /// <summary>
        /// No defaults are set here, unlike SignatureEnvelopeSettings, whose times and
        /// IncludeViewLink have initial values.
        /// </summary>
        public SignatureFormSettings()
        { }

        public string Name
        {
            get
            { 
                return name; 
            }
            set 
            { 
                name = value; 
            }
        }

        public string FieldsInFinalFileName
        {
            get
            { 
                return fieldsInFinalFileName; 
            }
            set 
            { 
                fieldsInFinalFileName = value; 
            }
        }

        public bool CanParticipantDownloadForm
        {
            get
            { 
                return canParticipantDownloadForm; 
            }
            set 
            { 
                canParticipantDownloadForm = value; 
            }
        }

        public bool CanParticipantPrintForm
        {
            get
            { 
                return canParticipantPrintForm; 
            }
            set 
            { 
                canParticipantPrintForm = value; 
            }
        }

        public string WaterMarkText
        {
            get
            { 
                return waterMarkText; 
            }
            set 
            { 
                waterMarkText = value; 
            }
        }

        public string WaterMarkImage

        {
            get
            { 
                return waterMarkImage; 
            }
            set 
            { 
                waterMarkImage = value; 
            }
        }

        public bool NotifyOwnerOnSign
        {
            get
            { 
                return notifyOwnerOnSign; 
            }
            set 
            { 
                notifyOwnerOnSign = value; 
            }
        }

        public string NotifyOtherOnSign
        {
            get
            { 
                return notifyOtherOnSign; 
            }
            set 
            { 
                notifyOtherOnSign = value; 
            }
        }

        public bool AttachSignedDocument
        {
            get
            { 
                return attachSignedDocument; 
            }
            set 
            { 
                attachSignedDocument = value; 
            }
        }

        public bool RequireUserAuthForSign
        {
            get
            { 
                return requireUserAuthForSign; 
            }
            set 
            { 
                requireUserAuthForSign = value; 
            }
        }

        public bool RequestUserAuthByPhoto
        {
            get
            { 
                return requestUserAuthByPhoto; 
            }
            set 
            { 
                requestUserAuthByPhoto = value; 
            }
        }

        public Nullable<bool> EnableTypedSignature
        {
            get
            { 
                return enableTypedSignature; 
            }
            set 
            { 
                enableTypedSignature = value; 
            }
        }

        public Nullable<bool> EnableUploadedSignature
        {
            get
            { 
                return enableUploadedSignature; 
            }
            set 
            { 
                enableUploadedSignature = value; 
            }
        }

        public bool RequireUserIdentityValidation
        {
            get
            { 
                return requireUserIdentityValidation; 
            }
            set 
            { 
                requireUserIdentityValidation = value; 
            }
        }

        public bool CanBeCommented
        {
            get
            { 
                return canBeCommented; 
            }
            set 
            { 
                canBeCommented = value; 
            }
        }

        public bool ShowParticipantCommentInSignedDocument
        {
            get
            { 
                return showParticipantCommentInSignedDocument; 
            }
            set 
            { 
                showParticipantCommentInSignedDocument = value; 
            }
        }

        /// <summary>
        /// Tags is one string, not split into separate tags here.
        /// </summary>
        public string Tags
        {
            get { return tags; }
            set { tags = value; }
        }
    }
}
