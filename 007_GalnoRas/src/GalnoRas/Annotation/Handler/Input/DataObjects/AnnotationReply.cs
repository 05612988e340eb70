/*
 * AnnotationReply is one stored reply, tied to its annotation by AnnotationId. A reply may also
 * point to another reply through ParentReplyId, which lets replies nest; IEntity.Id forwards to
 * the public Id.
 */
using System;

namespace GalnoRas.Annotation.Handler.Input.DataObjects
{
    /// <summary>
    /// Stores document annotation reply create by user
    /// </summary>
    public class AnnotationReply
        : IEntity
    {
        public long Id { get; set; }
        public long AnnotationId { get; set; }
        public long? UserId { get; set; }
        public string Guid { get; set; }
        public string Message { get; set; }
        public DateTime RepliedOn { get; set; }
        public long? ParentReplyId { get; set; }

        long IEntity.Id
        {
            get { return this.Id; }
            set { this.Id = value; }
        }
    }
}
