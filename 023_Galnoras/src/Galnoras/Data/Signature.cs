using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    /// <summary>
    /// Signature form
    /// </summary>
    public class SignatureForm
    {
        /// <summary>
        /// New instances start with empty collections, so items can be added before the entity is
        /// saved or loaded without a null check. Entity Framework fills or replaces these sets when
        /// it loads the form. Because the shown types don't override Equals, a HashSet drops only a
        /// repeat of the same instance; two separate objects with equal Id values are both kept.
        /// </summary>
        public SignatureForm()
        {
            SignatureFormDocuments = new HashSet<SignatureFormDocument>();
            SignatureFormFields = new HashSet<SignatureFormField>();
            SignatureFormAuditLogs = new HashSet<SignatureFormAuditLog>();
            SignatureFormTags = new HashSet<SignatureFormTag>();
            SignatureFormParticipants = new HashSet<SignatureFormParticipant>();
        }

        /// <summary>
        /// Numeric key of the form. The FormId of documents, fields and audit log entries and the
        /// participants' SignatureFormId hold this value, which is why all of them are decimal.
        /// </summary>
        public decimal Id { get; set; }
        /// <summary>
        /// String id presentation 
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the user unique identifier.
        /// </summary>
        /// <value>
        /// The user unique identifier.
        /// </value>
        public string UserGuid { get; set; }

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        public long UserId { get; set; }

        /// <summary>
        /// Gets or sets the status identifier.
        /// </summary>
        /// <value>
        /// The status identifier.
        /// </value>
        public short StatusId { get; set; }

        /// <summary>
        /// Gets or sets the created date time.
        /// </summary>
        /// <value>
        /// The created date time.
        /// </value>
        public DateTime CreatedDateTime { get; set; }

        /// <summary>
        /// Gets or sets the status date time.
        /// </summary>
        /// <value>
        /// The status date time.
        /// </value>
        public DateTime? StatusDateTime { get; set; }

        /// <summary>
        /// Gets or sets the fields in final file name.
        /// </summary>
        /// <value>
        /// The fields in final file name.
        /// </value>
        public string FieldsInFinalFileName { get; set; }

        /// <summary>
        /// 1/true = participant can download final signature form.
        /// </summary>
        /// <value>
        /// The can participant download document.
        /// </value>
        public bool? CanParticipantDownloadForm { get; set; }

        /// <summary>
        /// Document's template Guid.
        /// </summary>
        /// <value>
        /// The document's template unique identifier.
        /// </value>
        public string TemplateGuid { get; set; }

        /// <summary>
        /// Gets or sets the water mark text.
        /// </summary>
        /// <value>
        /// The water mark text.
        /// </value>
        public string WaterMarkText { get; set; }

        /// <summary>
        /// Gets or sets the water mark image.
        /// </summary>
        /// <value>
        /// The water mark image.
        /// </value>
        public byte[] WaterMarkImage { get; set; }

        /// <summary>
        /// Gets or sets the webhook callback.
        /// </summary>
        /// <value>
        /// The webhook callback.
        /// </value>
        public string WebhookCallback { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether owner should be notified on sign.
        /// </summary>
        /// <value>
        ///   <c>true</c> if owner should be notified on sign; otherwise, <c>false</c>.
        /// </value>
        public bool NotifyOwnerOnSign { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether final signed document should be attached to email.
        /// </summary>
        /// <value>
        ///   <c>true</c> if signed document should be attached to email; otherwise, <c>false</c>.
        /// </value>
        public bool AttachSignedDocument { get; set; }

        /// <summary>
        /// Gets or sets the additional emails to notify.
        /// </summary>
        /// <value>
        /// The additional emails to notify.
        /// </value>
        public string NotifyOtherOnSign { get; set; }

        /// <summary>
        /// 1 - participant can print form. 0 - participant can't print form.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [can participant print form]; otherwise, <c>false</c>.
        /// </value>
        public bool? CanParticipantPrintForm { get; set; }

        /// <summary>
        /// Gets or sets the participant authentication.
        /// </summary>
        /// <value>
        /// The participant authentication.
        /// </value>
        public bool? RequireUserAuthForSign { get; set; }

        /// <summary>
        /// Gets or sets the request user authentication by photo.
        /// </summary>
        /// <value>
        /// The request user authentication by photo.
        /// </value>
        public bool? RequestUserAuthByPhoto { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable typed signature].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable typed signature]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableTypedSignature { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable uploaded signature].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable uploaded signature]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableUploadedSignature { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [require user identity validation].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [require user identity validation]; otherwise, <c>false</c>.
        /// </value>
        public bool RequireUserIdentityValidation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether participant comment should be shown in the signed document.
        /// </summary>
        /// <value>
        ///   <c>true</c> if participant comment should be shown in the signed document; otherwise, <c>false</c>.
        /// </value>
        public bool ShowParticipantCommentInSignedDocument { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the form can be commented.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the form can be commented; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeCommented { get; set; }

        /// <summary>
        /// Navigation members are virtual so Entity Framework can build proxies that lazy-load them
        /// on first access; without virtual they stay empty unless loaded eagerly. Lazy loading
        /// needs the originating context to still be open.
        /// </summary>
        public virtual ICollection<SignatureFormDocument> SignatureFormDocuments { get; set; }

        /// <summary>
        /// Fields belong to the form as a whole. Where they sit is held by their locations, which
        /// reach the documents through the form document id or Guid.
        /// </summary>
        public virtual ICollection<SignatureFormField> SignatureFormFields { get; set; }
        /// <summary>
        /// Owner of the form; UserId holds its key, and UserGuid is kept alongside it as a string.
        /// </summary>
        public virtual User User { get; set; }
        /// <summary>
        /// Entries recording actions taken on this form. Each entry keeps its own UserId and
        /// UserName, so an entry does not depend on a loaded User.
        /// </summary>
        public virtual ICollection<SignatureFormAuditLog> SignatureFormAuditLogs { get; set; }
        public virtual ICollection<SignatureFormTag> SignatureFormTags { get; set; }
        /// <summary>
        /// Participants asked to sign this form. Each field may point to one of them through
        /// ParticipantId.
        /// </summary>
        public virtual ICollection<SignatureFormParticipant> SignatureFormParticipants { get; set; }
    }

    /// <summary>
    /// The audit log class for signature form
    /// </summary>
    public class SignatureFormAuditLog
    {
       public decimal Id { get; set; }

        /// <summary>
        /// String ID presentation
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Date Time action
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Related signature form ID
        /// </summary>
        public decimal FormId { get; set; }

        /// <summary>
        /// Type action id
        /// </summary>
        public int ActionType { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        public long? UserId { get; set; }

        /// <summary>
        /// User name
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Remote IP address
        /// </summary>
        public string RemoteAddress { get; set; }

        /// <summary>
        /// Action details
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Log type
        /// </summary>
        public int LogType { get; set; }

        /// <summary>
        /// The form this entry belongs to; FormId holds its key.
        /// </summary>
        public virtual SignatureForm SignatureForm { get; set; }
    }

    /// <summary>
    /// The signature document for form
    /// </summary>
    public class SignatureFormDocument
    {
        /// <summary>
        /// The locations set starts empty so placements can be added to a new document before it is
        /// saved.
        /// </summary>
        public SignatureFormDocument()
        {
            SignatureFormFieldLocations = new HashSet<SignatureFormFieldLocation>();
        }

        /// <summary>
        /// unique request identifier
        /// </summary>
        /// <value>
        /// The unique request identifier
        /// </value>
        public string Guid { get; set; }

        /// <summary>
        /// Related signature form id
        /// </summary>
        public decimal FormId { get; set; }

        /// <summary>
        /// Related document id
        /// </summary>
        public decimal DocumentId { get; set; }

        /// <summary>
        /// Assigned date time
        /// </summary>
        public DateTime AssignedDateTime { get; set; }

        /// <summary>
        ///  Original document's id
        /// </summary>
        public decimal OriginalDocumentId { get; set; }

        /// <summary>
        ///  Original file's md5.
        /// </summary>
        public string OriginalDocumentMD5 { get; set; }

        /// <summary>
        ///  Order in PDF.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        ///  Pages count in original document.
        /// </summary>
        public int OriginalDocumentPagesCount { get; set; }

        /// <summary>
        ///  MD5 sum of document.
        /// </summary>
        public string FinalDocumentMD5 { get; set; }

        /// <summary>
        ///  Original document's unique identifier.
        /// </summary>
        public string OriginalDocumentGuid { get; set; }

        /// <summary>
        /// Document's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///  Unique identifier
        /// </summary>
        public decimal Id { get; set; }

        /// <summary>
        /// The owning form; FormId holds its key.
        /// </summary>
        public virtual SignatureForm SignatureForm { get; set; }

        /// <summary>
        /// This reference pairs with DocumentId. OriginalDocumentId is kept as a separate value, so
        /// the two ids may name different documents.
        /// </summary>
        public virtual Document Document { get; set; }

        /// <summary>
        /// A field can have several locations, on different documents and pages; this set holds
        /// only the ones placed on this document.
        /// </summary>
        public virtual ICollection<SignatureFormFieldLocation> SignatureFormFieldLocations { get; set; }
    }

    /// <summary>
    /// The signature field class for form
    /// </summary>
    public class SignatureFormField
    {
        /// <summary>
        /// The locations set starts empty so a new field can be placed before it is saved.
        /// </summary>
        public SignatureFormField()
        {
            SignatureFormFieldLocations = new HashSet<SignatureFormFieldLocation>();
        }

        /// <summary>
        /// Numeric key. Locations point here through FieldId.
        /// </summary>
        public decimal Id { get; set; }

        /// <summary>
        /// Guid for signature form
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// form that contains signature form field
        /// </summary>
        public decimal FormId { get; set; }

        /// <summary>
        /// participant
        /// </summary>
        public decimal? ParticipantId { get; set; }

        /// <summary>
        /// Mandatory
        /// </summary>
        public bool Mandatory { get; set; }

        /// <summary>
        /// name for display
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// regular expression for data in field
        /// </summary>
        public string RegularExpression { get; set; }

        /// <summary>
        /// date time when form was filled with actual data
        /// </summary>
        public DateTime? FillTimeStamp { get; set; }

        /// <summary>
        /// data in signature form
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// if this field is a form signature, the related signature field
        /// </summary>
        public decimal? SignatureFieldId { get; set; }

        /// <summary>
        /// Type of field
        /// </summary>
        public int FieldType { get; set; }

        /// <summary>
        /// Field default value
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Field acceptable values
        /// </summary>
        public string AcceptableValues { get; set; }

        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        /// <value>
        /// The tooltip.
        /// </value>
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets the guidance text.
        /// </summary>
        /// <value>
        /// The guidance text.
        /// </value>
        public string GuidanceText { get; set; }

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>
        /// The name of the group.
        /// </value>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public string Settings { get; set; }

        /// <summary>
        /// The owning form; FormId holds its key.
        /// </summary>
        public virtual SignatureForm SignatureForm { get; set; }

        /// <summary>
        /// One field may appear at several places, even across documents. Each entry carries its
        /// own page, frame and font, so the same field can be drawn differently at each place.
        /// </summary>
        public virtual ICollection<SignatureFormFieldLocation> SignatureFormFieldLocations { get; set; }

        /// <summary>
        /// This is null whenever ParticipantId is null, that is, for a field not assigned to any
        /// participant. Code reading it must handle that case.
        /// </summary>
        public virtual SignatureFormParticipant SignatureFormParticipant { get; set; }
    }

    /// <summary>
    /// Signature field locations class for form
    /// </summary>
    public class SignatureFormFieldLocation
    {
        /// <summary>
        /// ID
        /// </summary>
        public decimal Id { get; set; }

        /// <summary>
        /// GUID
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// signature field id reference
        /// </summary>       
        public decimal FieldId { get; set; }

        /// <summary>
        /// Gets or sets the form document GUID.
        /// </summary>
        /// <value>
        /// The form document GUID.
        /// </value>
        public string FormDocumentGuid { get; set; }

        /// <summary>
        /// page number
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// x coordinate
        /// </summary>
        public decimal LocationX { get; set; }

        /// <summary>
        /// y coordinate
        /// </summary>
        public decimal LocationY { get; set; }

        /// <summary>
        /// frame width
        /// </summary>
        public decimal LocationWidth { get; set; }

        /// <summary>
        /// frame height
        /// </summary>
        public decimal LocationHeight { get; set; }

        /// <summary>
        /// font name for text
        /// </summary>
        public string FontName { get; set; }

        /// <summary>
        /// font size for text
        /// </summary>
        public decimal? FontSize { get; set; }

        /// <summary>
        /// flag to utilize font as bold
        /// </summary>
        public bool? FontBold { get; set; }

        /// <summary>
        /// flag to utilize font as italic
        /// </summary>
        public bool? FontItalic { get; set; }

        /// <summary>
        /// flag to utilize font as underlined
        /// </summary>
        public bool? FontUnderline { get; set; }

        /// <summary>
        /// font color
        /// </summary>
        public string FontColor { get; set; }

        /// <summary>
        /// text alignment in cell
        /// </summary>
        public byte Alignment { get; set; }

        /// <summary>
        /// Gets or sets the form document identifier.
        /// </summary>
        /// <value>
        /// The form document identifier.
        /// </value>
        public decimal? FormDocumentId { get; set; }

        /// <summary>
        /// Gets or sets the user tab order.
        /// </summary>
        /// <value>
        /// The user tab order.
        /// </value>
        public int? UserTabOrder { get; set; }

        /// <summary>
        /// FieldId is not nullable, so every location belongs to exactly one field; a location
        /// cannot exist on its own.
        /// </summary>
        public virtual SignatureFormField SignatureFormField { get; set; }

        /// <summary>
        /// This is null whenever FormDocumentId is null. FormDocumentGuid names the same document
        /// by its Guid, so a location moved to another document needs both values updated together.
        /// </summary>
        public virtual SignatureFormDocument SignatureFormDocument { get; set; }
    }

    /// <summary>
    /// Class that contains signature form participant
    /// </summary>
    public class SignatureFormParticipant
    {
        /// <summary>
        /// Both sets start empty so a new participant can take fields and documents before it is
        /// saved.
        /// </summary>
        public SignatureFormParticipant()
        {
            SignatureFormFields = new HashSet<SignatureFormField>();
            SignatureFormParticipantDocuments = new HashSet<SignatureFormParticipantDocument>();
        }

        /// <summary>
        /// Numeric key. Fields point here through their nullable decimal ParticipantId, so the two
        /// types must stay the same.
        /// </summary>
        public decimal Id { get; set; }

        /// <summary>
        /// participant GUID
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// signature form
        /// </summary>
        public decimal SignatureFormId { get; set; }

        /// <summary>
        /// last fill date time
        /// </summary>
        public DateTime? FillDateTime { get; set; }

        /// <summary>
        /// participant status
        /// </summary>
        public short StatusId { get; set; }

        /// <summary>
        /// signature host
        /// </summary>
        public string SignatureHost { get; set; }

        /// <summary>
        /// name for display
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// creation date
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// participant's identification data
        /// </summary>
        public byte[] AuthData { get; set; }

        /// <summary>
        /// Validation code for identification data
        /// </summary>
        public string ValidationCode { get; set; }

        /// <summary>
        /// Email address
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public string Comment { get; set; }

        /// <summary>
        /// These are the fields whose ParticipantId equals this participant's Id. The same field
        /// objects also sit in the owning form's SignatureFormFields.
        /// </summary>
        public virtual ICollection<SignatureFormField> SignatureFormFields { get; set; }

        /// <summary>
        /// Per-participant document records. The set is never null on a newly built participant.
        /// </summary>
        public virtual ICollection<SignatureFormParticipantDocument> SignatureFormParticipantDocuments { get; set; }

        /// <summary>
        /// The form this participant belongs to; SignatureFormId holds its key.
        /// </summary>
        public virtual SignatureForm SignatureForm { get; set; }
    }
}
