/*
 * Models one user: sign-in and profile fields, a link to its Account, and many collections of
 * related records such as roles, tokens, folders, signature items and annotation items. The
 * constructor gives every collection an empty set up front, so callers can add to any of them at
 * once. Clone returns a shallow copy, and ToString builds a display name. The explicit IEntity.Id
 * lets code that works through the interface read and write the same Id.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class User : ICloneable, IEntity
    {
        /// <summary>
        /// User contructor.
        /// </summary>
        public User()
        {
            DataSources = new HashSet<DataSource>();
            Jobs = new HashSet<Job>();
            UserEmails = new HashSet<UserEmail>();
            this.UserStoragePrefs = new HashSet<UserStoragePrefs>();
            Roles = new HashSet<Role>();
            AuthenticationTokens = new HashSet<AuthenticationToken>();
            DocumentViews = new HashSet<DocumentView>();
            HttpRequests = new HashSet<HttpRequest>();
            Folders = new HashSet<Folder>();
            DocumentUsers = new HashSet<DocumentUser>();
            SystemDocuments = new HashSet<SystemDocument>();
            SignatureContacts = new HashSet<SignatureContact>();
            SignatureContactIntegrations = new HashSet<SignatureContactIntegration>();
            SignaturePredefinedLists = new HashSet<SignaturePredefinedList>();
            ReviewerContacts = new HashSet<ReviewerContact>();
            UserAddresses = new HashSet<UserAddress>();
            UserEmbedKeys = new HashSet<UserEmbedKey>();
            // QuestionnaireExecutions and QuestionnaireExecutions1 hold the same element type but
            // are two separate sets, so an item added to one does not appear in the other.
            QuestionnaireExecutions = new HashSet<QuestionnaireExecution>();
            QuestionnaireExecutions1 = new HashSet<QuestionnaireExecution>();
            SignatureForms = new HashSet<SignatureForm>();
            SignatureTemplates = new HashSet<SignatureTemplate>();
            Questionnaires = new HashSet<Questionnaire>();
            SignatureEnvelopes = new HashSet<SignatureEnvelope>();
            SignatureSignDocuments = new HashSet<SignatureSignDocument>();
            SignatureUserSignatures = new HashSet<SignatureUserSignature>();
            AnnotationCollaborators = new HashSet<AnnotationCollaborator>();
            AnnotationReplies = new HashSet<AnnotationReply>();
            Annotations = new HashSet<Annotation>();
            AnnotationSessions = new HashSet<AnnotationSession>();
        }
        
        /// <summary>
        /// Id is long here, while AccountId and the Id of SubscriptionPlan, SystemDocument and Tag
        /// are decimal. Converting long to decimal is implicit, but going from decimal back to long
        /// needs an explicit cast.
        /// </summary>
        public long Id { get; set; }
        public decimal AccountId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool? NewsletterEnabled { get; set; }
        public string VerificationToken { get; set; }
        public DateTime? SignupDate { get; set; }
        public string PswdResetToken { get; set; }
        public bool? IsPrimary { get; set; }
        public bool? IsActivated { get; set; }
        public string Guid { get; set; }
        public byte[] Photo { get; set; }
        public DateTime? SigninDate { get; set; }
        public int? SigninCount { get; set; }
        public int? Status { get; set; }

        public virtual ICollection<DataSource> DataSources { get; set; }
        public virtual ICollection<Job> Jobs { get; set; }
        public virtual ICollection<UserEmail> UserEmails { get; set; }
        public virtual ICollection<UserStoragePrefs> UserStoragePrefs { get; set; }
        public virtual ICollection<Role> Roles { get; set; }
        public virtual ICollection<AuthenticationToken> AuthenticationTokens { get; set; }
        public virtual ICollection<DocumentView> DocumentViews { get; set; }
        public virtual ICollection<HttpRequest> HttpRequests { get; set; }
        public virtual ICollection<Folder> Folders { get; set; }
        public virtual ICollection<DocumentUser> DocumentUsers { get; set; }
        public virtual ICollection<SystemDocument> SystemDocuments { get; set; }
        public virtual ICollection<SignatureContact> SignatureContacts { get; set; }
        public virtual ICollection<SignatureContactIntegration> SignatureContactIntegrations { get; set; }
        public virtual ICollection<SignaturePredefinedList> SignaturePredefinedLists { get; set; }
        public virtual ICollection<ReviewerContact> ReviewerContacts { get; set; }
        public virtual ICollection<UserAddress> UserAddresses { get; set; }
        public virtual ICollection<UserEmbedKey> UserEmbedKeys { get; set; }
        public virtual ICollection<QuestionnaireExecution> QuestionnaireExecutions { get; set; }
        public virtual ICollection<QuestionnaireExecution> QuestionnaireExecutions1 { get; set; }
        public virtual ICollection<SignatureForm> SignatureForms { get; set; }
        public virtual ICollection<SignatureTemplate> SignatureTemplates { get; set; }
        public virtual ICollection<Questionnaire> Questionnaires { get; set; }
        public virtual ICollection<SignatureEnvelope> SignatureEnvelopes { get; set; }
        public virtual ICollection<SignatureSignDocument> SignatureSignDocuments { get; set; }
        public virtual ICollection<SignatureUserSignature> SignatureUserSignatures { get; set; }
        /// <summary>
        /// Unlike the collections, this reference is not set by the constructor, so it is null on a
        /// new User until assigned.
        /// </summary>
        public virtual Account Account { get; set; }
        public virtual ICollection<AnnotationCollaborator> AnnotationCollaborators { get; set; }
        public virtual ICollection<AnnotationReply> AnnotationReplies { get; set; }
        public virtual ICollection<Annotation> Annotations { get; set; }
        public virtual ICollection<AnnotationSession> AnnotationSessions { get; set; }

        /// <summary>
        /// This is a shallow copy. Strings and the Photo byte array are shared by reference, as are
        /// all 29 collections and Account, so changing Photo's bytes or adding to Roles on the
        /// clone affects the original. Only value-type fields such as Id and SigninCount are
        /// independent.
        /// </summary>
        public Object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Uses the full name when either part is non-empty, and otherwise falls back to UserName,
        /// which may itself be null. For example, FirstName "Ann" with LastName null formats to
        /// "Ann " and Trim gives "Ann"; if both parts are null or empty, UserName is returned. A
        /// whitespace-only part counts as non-empty, so FirstName " " with no LastName yields an
        /// empty string rather than UserName.
        /// </summary>
        public override string ToString() {
            if (!String.IsNullOrEmpty(FirstName) || !String.IsNullOrEmpty(LastName)) {
                return string.Format("{0} {1}", FirstName ?? String.Empty, LastName ?? String.Empty).Trim();
            } else {
                return UserName;
            }
        }

        /// <summary>
        /// Code that holds the object as IEntity reads and writes this property, which forwards to
        /// the public Id, so both views always share one value.
        /// </summary>
        long IEntity.Id {
            get { return Id; }
            set { Id = value; }
        }
    }
}
