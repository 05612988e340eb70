/*
 * Holds one account's settings as mutable properties, plus links to its balance, subscription
 * plan, bills and users. Other code can use it through IEntity, which sees the decimal Id as a
 * long, and through ICloneable, whose Clone returns a shallow copy. Nearly every scalar is
 * nullable, so readers must handle null for any setting, not only for the keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Galnoras.Data
{
	using System;
    using System.Collections.Generic;
    
    public class Account : ICloneable, IEntity
    {
        public Account()
        {
            // Empty hash sets let a new account be enumerated or added to without a null check;
            // adding the same object twice keeps one entry.
            this.AccountBills = new HashSet<AccountBill>();
            this.Users = new HashSet<User>();
        }

    
        /// <summary>
        /// MemberwiseClone copies field values only, so the clone shares the AccountBills and Users
        /// sets, every byte array and the AccountBalance and SubscriptionPlan objects with the
        /// original; changing what they hold through one instance shows through the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

    
        /// <summary>
        /// Explicit implementation, so the long view exists only through an IEntity reference,
        /// while Account itself keeps a decimal Id.
        /// </summary>
        long IEntity.Id
        {
            // The cast drops any fraction toward zero, so 42.9m reads as 42, and it throws
            // OverflowException when Id is outside the long range.
            get { return (long)this.Id; }
            // Every long fits a decimal exactly, so writing 7 stores 7m and reads back as 7.
            set { this.Id = (decimal)value; }
        }
    
        public decimal Id { get; set; }
        public Nullable<decimal> SubscriptionPlanId { get; set; }
        public Nullable<decimal> AccountBalanceId { get; set; }
        public string Description { get; set; }
        public string PrivateKey { get; set; }
        public Nullable<int> MaxUsers { get; set; }
        public Nullable<bool> IsOnTrial { get; set; }
        public Nullable<byte> Status { get; set; }
        public string SupportEmail { get; set; }
        public Nullable<bool> IsSupportEnabled { get; set; }
        public Nullable<bool> IsAlertsEnabled { get; set; }
        public Nullable<bool> IsAnnotationBranded { get; set; }
        public Nullable<bool> IsViewerBranded { get; set; }
        public Nullable<long> ExtraStorage { get; set; }
        public Nullable<long> MaxFileSize { get; set; }
        public Nullable<bool> IsRealTimeBroadcastEnabled { get; set; }
        public Nullable<bool> IsScrollBroadcastEnabled { get; set; }
        public Nullable<bool> IsZoomBroadcastEnabled { get; set; }
        /// <summary>
        /// Arrays are held by reference, so mutating one after assigning it also changes the
        /// account's value.
        /// </summary>
        public byte[] AnnotationLogo { get; set; }
        public Nullable<int> AnnotationHeaderOptions { get; set; }
        public byte[] PointerToolCursor { get; set; }
        public byte[] ViewerLogo { get; set; }
        public Nullable<int> ViewerOptions { get; set; }
        public Nullable<bool> SignatureWatermarkEnabled { get; set; }
        public Nullable<bool> SignatureDesktopNotifications { get; set; }
        public Nullable<int> WebhookNotificationRetries { get; set; }
        public string WebhookNotificationFailedRecipients { get; set; }
        public string SignatureColor { get; set; }
        public byte[] AnnotationNavigationIcons { get; set; }
        public byte[] AnnotationToolIcons { get; set; }
        public Nullable<int> AnnotationBackgroundColor { get; set; }
        public Nullable<System.DateTime> LastAccessedOn { get; set; }
        public Nullable<bool> SignatureSaveFieldChangesAutomatically { get; set; }
        public string DisallowedTypes { get; set; }
        public Nullable<long> ViewerMaxFileSize { get; set; }
        public Nullable<bool> SignatureUseCustomEmailTemplates { get; set; }
        public string SignatureEnvelopeSentOwnerTemplate { get; set; }
        public string SignatureEnvelopeSentOtherTemplate { get; set; }
        public string SignatureEnvelopeCompletedTemplate { get; set; }
        public string SignatureEnvelopeSignedTemplate { get; set; }
        public string SignatureEnvelopeDeclinedTemplate { get; set; }
        public string SignatureEnvelopeFailedTemplate { get; set; }
        public string SignatureEnvelopeCancelledTemplate { get; set; }
        public string SignatureEnvelopeExpiredTemplate { get; set; }
        public string SignatureEnvelopeStepExpiredTemplate { get; set; }
        public string SignatureEnvelopeRecipientReminderTemplate { get; set; }
        public string SignatureFormSignedTemplate { get; set; }
        public Nullable<bool> SignatureFormRequireUserAuthForSign { get; set; }
        public Nullable<bool> SignatureFormRequestUserAuthByPhoto { get; set; }
        public Nullable<bool> SignatureEnableTypedSignature { get; set; }
        public Nullable<bool> SignatureEnableUploadedSignature { get; set; }
        public Nullable<bool> SignatureEnvelopeRequireUserAuthForSign { get; set; }
        public Nullable<bool> SignatureEnvelopeRequestUserAuthByPhoto { get; set; }
        public Nullable<bool> SignatureFormRequireUserIdentityValidation { get; set; }
        public Nullable<bool> SignatureEnableEnvelopeComment { get; set; }
        public Nullable<bool> SignatureEnableFormComment { get; set; }
        public Nullable<bool> CanParticipantDownloadForm { get; set; }
        public Nullable<bool> CanParticipantPrintForm { get; set; }
        public Nullable<bool> NotifyFormOwnerOnSign { get; set; }
        public Nullable<bool> AttachSignedFormDocument { get; set; }
        public Nullable<bool> ShowParticipantCommentInSignedDocument { get; set; }
        public string FormsNotifyOtherOnSign_ { get; set; }
        public Nullable<bool> FormDocumentParseFields { get; set; }
    
        /// <summary>
        /// These references are independent of SubscriptionPlanId and AccountBalanceId; setting one
        /// side does not update the other.
        /// </summary>
        public virtual AccountBalance AccountBalance { get; set; }
        /// <summary>
        /// The setter accepts any collection, including null, which replaces the empty set from the
        /// constructor.
        /// </summary>
        public virtual ICollection<AccountBill> AccountBills { get; set; }
        public virtual ICollection<User> Users { get; set; }
        public virtual SubscriptionPlan SubscriptionPlan { get; set; }
    }
}
