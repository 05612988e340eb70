/*
 * Records one user's membership in an annotation session: who joined, when, with what optional
 * access rights and colour, plus references to the user and the session objects. Its explicit
 * IEntity.Id forwards to the public Id, so both read and write _id.
 */
using System;

namespace Galnoras.Data
{
    public class AnnotationCollaborator : IEntity
    {
        private long _id;
        private long _annotationSessionId;
        /// <summary>
        /// Non-nullable here, unlike Annotation's UserId, so every collaborator carries a user id,
        /// which is 0 if never set.
        /// </summary>
        private long _userId;
        /// <summary>
        /// Non-nullable DateTime, so a collaborator created without setting it reads
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _joinedOn;
        private int? _accessRights;
        private int? _color;
        private User _user;
        private AnnotationSession _annotationSession;


        long IEntity.Id
        {
            get { return Id; }
            set { Id = value; }
        }

        public AnnotationCollaborator()
        {
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long AnnotationSessionId
        {
            get { return _annotationSessionId; }
            set { _annotationSessionId = value; }
        }

        public long UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public DateTime JoinedOn
        {
            get { return _joinedOn; }
            set { _joinedOn = value; }
        }

        public int? AccessRights
        {
            get { return _accessRights; }
            set { _accessRights = value; }
        }

        public int? Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public virtual User User
        {
            get { return _user; }
            set { _user = value; }
        }

        public virtual AnnotationSession AnnotationSession
        {
            get { return _annotationSession; }
            set { _annotationSession = value; }
        }
    }
}
