/*
 * Gathers an envelope's options: signing order, three time values, email subject and body, demo
 * and watermark choices, several signing and authentication flags, and tags. Every property is a
 * plain get/set over a private field. Defaults come from field initializers, which run before the
 * empty constructor. The three times start at 1, 3 and 6, IncludeViewLink starts true, and the
 * four Nullable<bool> options start null. Every other flag starts false and every string null.
 */
namespace Galnoras.Data.Signature
{
using System;

    public class SignatureEnvelopeSettings
    {
        private bool ownerShouldSign;
        private bool orderedSignature;
        /// <summary>
        /// The times are decimal, so fractional values such as 0.5 can be held. This class sets no
        /// unit, no lower bound and no order among them, so a step time above the envelope time is
        /// stored as given.
        /// </summary>
        private decimal reminderTime = 1m;
        private decimal stepExpireTime = 3m;
        private decimal envelopeExpireTime = 6m;
        /// <summary>
        /// Subject and body start null, not empty, so code that formats them must handle null.
        /// </summary>
        private string emailSubject;
        private string emailBody;
        private bool isDemo;
        /// <summary>
        /// Same pair of watermark strings as in PublicSignatureSignDocumentSignerSettings and
        /// SignatureFormSettings, declared again here rather than shared.
        /// </summary>
        private string waterMarkText;
        private string waterMarkImage;
        private bool attachSignedDocument;
        /// <summary>
        /// The only bool that starts true, so an instance built with nothing else set still has
        /// IncludeViewLink true.
        /// </summary>
        private bool includeViewLink = true;
        /// <summary>
        /// These four are three-state. Null means no choice was given, which a consumer can tell
        /// apart from an explicit false, unlike the plain bools around them.
        /// </summary>
        private Nullable<bool> canBeCommented;
        private Nullable<bool> inPersonSign;
        private Nullable<bool> enableTypedSignature;
        private Nullable<bool> enableUploadedSignature;
        /// <summary>
        /// The authentication flags are independent bools, and nothing here ties
        /// RequestUserAuthByPhoto to RequireUserAuthForSign being set.
        /// </summary>
        private bool requireUserAuthForSign;
        private bool requestUserAuthByPhoto;
        private bool showRecipientCommentInSignedDocument;
        /// <summary>
        /// Tags is one string, and any splitting into separate tags is not done here.
        /// </summary>
        private string tags;

        /// <summary>
        /// Empty. The field initializers above have already run when this body executes, so code
        /// added here would override those defaults.
        /// </summary>
        public SignatureEnvelopeSettings()
        { }

        public bool OwnerShouldSign
        {
            get
            { 
                return ownerShouldSign; 
            }
            set 
            { 
                ownerShouldSign = value; 
            }
        }

        public bool OrderedSignature
        {
            get
            { 
                return orderedSignature; 
            }
            set 
            { 
                orderedSignature = value; 
            }
        }

        public decimal ReminderTime
        {
            get
            { 
                return reminderTime; 
            }
            set 
            { 
                reminderTime = value; 
            }
        }

        public decimal StepExpireTime
        {
            get
            { 
                return stepExpireTime; 
            }
            set 
            { 
                stepExpireTime = value; 
            }
        }

        public decimal EnvelopeExpireTime
        {
            get
            { 
                return envelopeExpireTime; 
            }
            set 
            { 
                envelopeExpireTime = value; 
            }
        }

        public string EmailSubject

        {
            get
            { 
                return emailSubject; 
            }
            set 
            { 
                emailSubject = value; 
            }
        }

        public string EmailBody
        {
            get
            { 
                return emailBody; 
            }
            set 
            { 
                emailBody = value; 
            }
        }

        public bool IsDemo
        {
            get
            { 
                return isDemo; 
            }
            set 
            { 
                isDemo = value; 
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

        public bool IncludeViewLink
        {
            get
            { 
                return includeViewLink; 
            }
            set 
            { 
                includeViewLink = value; 
            }
        }

        public Nullable<bool> CanBeCommented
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

        public Nullable<bool> InPersonSign
        {
            get
            { 
                return inPersonSign; 
            }
            set 
            { 
                inPersonSign = value; 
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

        public bool ShowRecipientCommentInSignedDocument
        {
            get
            { 
                return showRecipientCommentInSignedDocument; 
            }
            set 
            { 
                showRecipientCommentInSignedDocument = value; 
            }
        }

        public string Tags
        {
            get
            { 
                return tags; 
            }
            set 
            { 
                tags = value; 
            }
        }
    }
}
