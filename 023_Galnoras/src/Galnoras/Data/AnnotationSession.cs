/*
 * Represents one annotation session over a document: the document and owning user ids, a guid, a
 * start time, optional shared-link access rights and a callback URL, plus the collaborators and
 * layers that belong to it. The constructor seeds both collections with empty HashSets. The
 * explicit IEntity.Id forwards to the public Id, so both views read the same _id.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class AnnotationSession : IEntity
    {
        private long _id;
        /// <summary>
        /// Declared decimal? while the session's own Id is long; null means the session has no
        /// document id.
        /// </summary>
        private decimal? _documentId;
        private long? _userId;
        private string _guid;
        /// <summary>
        /// Non-nullable, so if left unset it reads DateTime.MinValue.
        /// </summary>
        private DateTime _startedOn;
        private int? _sharedLinkAccessRights;
        /// <summary>
        /// Stored exactly as given; this class neither parses nor validates the string.
        /// </summary>
        private string _callbackUrl;
        private ICollection<AnnotationCollaborator> _annotationCollaborators;
        private ICollection<AnnotationLayer> _annotationLayers;
        private Document _document;
        private User _user;

        public AnnotationSession()
        {
            // Both collections start empty, so a new session can take collaborators and layers
            // without null checks. Each set matches by reference, because neither element type
            // overrides Equals.
            AnnotationCollaborators = new HashSet<AnnotationCollaborator>();
            AnnotationLayers = new HashSet<AnnotationLayer>();
        }

        long IEntity.Id
        {
            get { return Id; }
            set { Id = value; }
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public decimal? DocumentId
        {
            get { return _documentId; }
            set { _documentId = value; }
        }

        public long? UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public DateTime StartedOn
        {
            get { return _startedOn; }
            set { _startedOn = value; }
        }

        public int? SharedLinkAccessRights
        {
            get { return _sharedLinkAccessRights; }
            set { _sharedLinkAccessRights = value; }
        }

        public string CallbackUrl
        {
            get { return _callbackUrl; }
            set { _callbackUrl = value; }
        }

        public virtual ICollection<AnnotationCollaborator> AnnotationCollaborators
        {
            get { return _annotationCollaborators; }
            set { _annotationCollaborators = value; }
        }

        public virtual ICollection<AnnotationLayer> AnnotationLayers
        {
            get { return _annotationLayers; }
            set { _annotationLayers = value; }
        }

        /// <summary>
        /// The Document reference and DocumentId are separate fields, and nothing here keeps them
        /// in step.
        /// </summary>
        public virtual Document Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public virtual User User
        {
            get { return _user; }
            set { _user = value; }
        }
    }
}
