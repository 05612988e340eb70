using System;
using Galnoras.Auxiliary;
using Galnoras.Data;
using IRepository = Galnoras.Data.IRepository<Galnoras.Data.AnnotationReply>;

namespace Galnoras.Core
{
    /// <summary>
    /// Defines the service methods associated with AnnotationReply entities.
    /// </summary>
    public class AnnotationReplyService : ServiceBase<IAnnotationReplyRepository>, IAnnotationReplyService
    {
        public const int ReplyMaxLength = 512;

        /// <summary>
        /// <see cref="AnnotationReplyService"/> constructor.
        /// </summary>
        /// <param name="repository">An <see cref="IAnnotationReplyRepository"/> instance to operate on.</param>
        public AnnotationReplyService(IAnnotationReplyRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Inserts a new AnnotationReply into the datasource.
        /// </summary>
        /// <param name="item">An AnnotationReply instance to insert</param>
        /// <returns>true if the instance was inserted in datasource; otherwise, false.</returns>
        public bool AddAnnotationReply(AnnotationReply item)
        {
            Throw.IfNull(item, "item");
            Throw.IfGreater(item.Message.Length, ReplyMaxLength);
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes an AnnotationReply from the datasource.
        /// </summary>
        /// <param name="item">An AnnotationReply instance to remove</param>
        /// <returns>true if the instance was removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotationReply(AnnotationReply item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an AnnotationReply in the datasource.
        /// </summary>
        /// <param name="item">An AnnotationReply instance to update.</param>
        /// <returns>true if the instance was updated; otherwise, false.</returns>
        public bool UpdateAnnotationReply(AnnotationReply item)
        {
            Throw.IfNull(item, "item");
            Throw.IfGreater(item.Message.Length, ReplyMaxLength);
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets an AnnotationReply by its ID from the datasource.
        /// </summary>
        /// <param name="id">The ID of an AnnotationReply instance to find.</param>
        /// <returns>An AnnotationReply instance.</returns>
        public AnnotationReply GetAnnotationReply(long id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        /// <summary>
        /// Gets an AnnotationReply by its GUID from the datasource.
        /// </summary>
        /// <param name="guid">The GUID of an AnnotationReply instance to find.</param>
        /// <returns>An AnnotationReply instance.</returns>
        public AnnotationReply GetAnnotationReply(string guid)
        {
            Throw.IfNull(guid, "guid");
            return _repository.GetReply(guid);
        }

        /// <summary>
        /// Selects collection of AnnotationReplies by parent AnnotationId
        /// </summary>
        /// <param name="annotationId">Parent annotation identifier</param>
        /// <param name="after">Comments that are posted no earlier than the date</param>
        /// <returns>AnnotationReplies collection instance</returns>
        public AnnotationReply[] GetAnnotationReplies(long annotationId, DateTime? after=null)
        {
            Throw.IfNotGreater(annotationId, 0);
            return _repository.GetReplies(annotationId, after);
        }

        /// <summary>
        /// Deletes AnnotationReply child AnnotationReplies and the reply itself
        /// </summary>
        /// <param name="replyId">Root reply for deletion</param>
        /// <returns>true if root reply and all its child replies were successfully deleted</returns>
        public bool DeleteReplyAndChildReplies(long replyId) 
        {
            Throw.IfNotGreater(replyId, 0);
            return _repository.DeleteReplyAndChildReplies(replyId);
        }
    }
}
