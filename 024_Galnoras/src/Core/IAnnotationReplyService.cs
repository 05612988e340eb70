/*
 * Service contract for AnnotationReply. It covers single-reply writes, lookups by long id or by
 * string GUID, a list of replies for one annotation, and a delete named for a reply and its child
 * replies that takes only the reply id.
 */
using Galnoras;

using System;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAnnotationReplyService
    {

        /// <summary>
        /// Only adding carries IncCapacity on "annotation_reply"; DeleteReplyAndChildReplies names
        /// the same string in its ChangesMade.
        /// </summary>
        [IncCapacity("annotation_reply", typeof(AnnotationReply))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAnnotationReply(Galnoras.Data.AnnotationReply item);

        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotationReply(Galnoras.Data.AnnotationReply item);

        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAnnotationReply(Galnoras.Data.AnnotationReply item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationReply GetAnnotationReply(long id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationReply GetAnnotationReply(string guid);

        /// <summary>
        /// after is a nullable DateTime, so callers may pass null; this list member has no Log
        /// attribute.
        /// </summary>
        Galnoras.Data.AnnotationReply[] GetAnnotationReplies(long annotationId, DateTime? after);
        
        [ChangesMade(typeof(AnnotationReply), "annotation_reply")]
        [Log(LogExceptionType.DeleteReplyExceptionType, true)]
        bool DeleteReplyAndChildReplies(long replyId);
    }
}
