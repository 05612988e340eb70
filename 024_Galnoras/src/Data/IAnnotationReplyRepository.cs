/*
 * Repository for AnnotationReply records: lookup by guid, listing an annotation's replies, and
 * deleting a reply together with its child replies.
 */
using System;

namespace Galnoras.Data
{
    public interface IAnnotationReplyRepository : IRepository<AnnotationReply>
    {
        AnnotationReply GetReply(string guid);

        AnnotationReply[] GetReplies(decimal annotationId, DateTime? after = null);

        bool DeleteReplyAndChildReplies(decimal replyId);
    }
}
