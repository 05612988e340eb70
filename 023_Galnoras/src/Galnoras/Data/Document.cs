/*
 * Central document record: file and output paths, upload and access times, size and page counts,
 * and optional links to a folder, storage preferences, a job and an original document. The
 * constructor gives every collection an empty set, and Clone offers a shallow copy, so callers can
 * add related rows to a fresh instance or duplicate one that keeps the same links.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class Document : ICloneable
    {
        /// <summary>
        /// All sixteen collection properties get their own empty HashSet here. A property left out
        /// would stay null, and the first Add on it would throw NullReferenceException.
        /// </summary>
        public Document()
        {
            this.DocumentQuestionnaires = new HashSet<DocumentQuestionnaire>();
            this.SignatureEnvelopeFieldLocations = new HashSet<SignatureEnvelopeFieldLocation>();
            this.SignatureEnvelopeDocuments = new HashSet<SignatureEnvelopeDocument>();
            this.DocumentUsers = new HashSet<DocumentUser>();
            this.DocumentVersions = new HashSet<DocumentVersion>();
            this.DocumentViews = new HashSet<DocumentView>();
            this.JobDocuments = new HashSet<JobDocument>();
            // JobDocuments1 is a second, separate set of the same JobDocument type. It gets its
            // own instance rather than sharing the JobDocuments set, so adding to one leaves the
            // other unchanged.
            this.JobDocuments1 = new HashSet<JobDocument>();
            this.SignatureTemplateDocuments = new HashSet<SignatureTemplateDocument>();
            this.JobErrors = new HashSet<JobError>();
            this.Tags = new HashSet<Tag>();
            this.Questionnaires = new HashSet<Questionnaire>();
            this.SignatureSignDocuments = new HashSet<SignatureSignDocument>();
            this.SignatureFormDocuments = new HashSet<SignatureFormDocument>();
            this.AnnotationSessions = new HashSet<AnnotationSession>();
            this.SignatureFormParticipantDocuments = new HashSet<SignatureFormParticipantDocument>();
        }

        /// <summary>
        /// Shallow copy: scalar fields are duplicated, but the clone points at the same sixteen
        /// sets and the same Folder and StoragePreference objects. Adding a tag to the clone
        /// therefore also adds it to the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public string OutputFormats { get; set; }
        public string OutputPath { get; set; }
        public string FullPath { get; set; }
        /// <summary>
        /// JobId, OriginalDocumentId and ProcessedOn are nullable and may be absent. JobActions is
        /// a plain int, so an unset value reads 0, not null.
        /// </summary>
        public Nullable<decimal> JobId { get; set; }
        public Nullable<decimal> OriginalDocumentId { get; set; }
        public int JobActions { get; set; }
        public Nullable<System.DateTime> ProcessedOn { get; set; }
        public decimal Id { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// AccessTime is nullable, while UploadTime is a non-nullable DateTime that holds
        /// DateTime.MinValue if it is never assigned.
        /// </summary>
        public Nullable<System.DateTime> AccessTime { get; set; }
        public System.DateTime UploadTime { get; set; }
        public Nullable<int> Status { get; set; }
        public string ExpectedFormat { get; set; }
        public Nullable<bool> IsOnline { get; set; }
        public Nullable<decimal> StoragePreferencesId { get; set; }
        /// <summary>
        /// Access is a nullable byte, so it holds null or a value from 0 to 255.
        /// </summary>
        public Nullable<byte> Access { get; set; }
        public Nullable<long> Size { get; set; }
        public Nullable<decimal> FolderId { get; set; }
        public string RestorePath { get; set; }
        public string FileType { get; set; }
        public Nullable<int> PageCount { get; set; }
        public Nullable<int> FieldCount { get; set; }
        public string ProviderId { get; set; }
        public string Password { get; set; }

        public virtual ICollection<DocumentQuestionnaire> DocumentQuestionnaires { get; set; }
        public virtual Folder Folder { get; set; }
        public virtual ICollection<SignatureEnvelopeFieldLocation> SignatureEnvelopeFieldLocations { get; set; }
        public virtual StoragePreferences StoragePreference { get; set; }
        public virtual ICollection<SignatureEnvelopeDocument> SignatureEnvelopeDocuments { get; set; }
        public virtual ICollection<DocumentUser> DocumentUsers { get; set; }
        public virtual ICollection<DocumentVersion> DocumentVersions { get; set; }
        public virtual ICollection<DocumentView> DocumentViews { get; set; }
        public virtual ICollection<JobDocument> JobDocuments { get; set; }
        public virtual ICollection<JobDocument> JobDocuments1 { get; set; }
        public virtual ICollection<SignatureTemplateDocument> SignatureTemplateDocuments { get; set; }
        public virtual ICollection<JobError> JobErrors { get; set; }
        public virtual ICollection<Tag> Tags { get; set; }
        public virtual ICollection<Questionnaire> Questionnaires { get; set; }
        public virtual ICollection<SignatureSignDocument> SignatureSignDocuments { get; set; }
        public virtual ICollection<SignatureFormDocument> SignatureFormDocuments { get; set; }
        public virtual ICollection<AnnotationSession> AnnotationSessions { get; set; }
        public virtual ICollection<SignatureFormParticipantDocument> SignatureFormParticipantDocuments { get; set; }
        
    }

}
