/*
 * Stores one reply message on an annotation: its author id, time and optional parent reply id,
 * plus references back to the annotation and to other objects of the same type. Every property is
 * a plain field pass-through, and the explicit IEntity.Id forwards to the public Id.
 */
using System;
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class AnnotationReply : IEntity
    {
        private long _id;
        private long _annotationId;
        /// <summary>
        /// Nullable, so a reply can exist with no user id. The User reference is held separately
        /// and is not synchronised with this value.
        /// </summary>
        private long? _userId;
        private string _guid;
        private string _message;
        private DateTime _repliedOn;
        /// <summary>
        /// Null when the reply has no parent reply id. No code in this class ties this value to
        /// AnnotationReply1 or AnnotationReplies1.
        /// </summary>
        private long? _parentReplyId;
        private User _user;
        private ICollection<AnnotationReply> _annotationReplies1;
        private AnnotationReply _annotationReply1;
        private Annotation _annotation;

        public AnnotationReply()
        {
            // Starts as an empty set, so AnnotationReplies1 is non-null on a new reply. Because
            // Equals is not overridden, membership is by reference.
            AnnotationReplies1 = new HashSet<AnnotationReply>();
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

        public long AnnotationId
        {
            get { return _annotationId; }
            set { _annotationId = value; }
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

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public DateTime RepliedOn
        {
            get { return _repliedOn; }
            set { _repliedOn = value; }
        }

        public long? ParentReplyId
        {
            get { return _parentReplyId; }
            set { _parentReplyId = value; }
        }

        public virtual User User
        {
            get { return _user; }
            set { _user = value; }
        }

        public virtual ICollection<AnnotationReply> AnnotationReplies1
        {
            get { return _annotationReplies1; }
            set { _annotationReplies1 = value; }
        }

        /// <summary>
        /// A single reference of the same type, set independently of ParentReplyId.
        /// </summary>
        public virtual AnnotationReply AnnotationReply1
        {
            get { return _annotationReply1; }
            set { _annotationReply1 = value; }
        }

        public virtual Annotation Annotation
        {
            get { return _annotation; }
            set { _annotation = value; }
        }
    }
}
