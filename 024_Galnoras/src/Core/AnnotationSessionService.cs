using Galnoras.Data;
using Galnoras.Auxiliary;
using IRepository = Galnoras.Data.IRepository<Galnoras.Data.AnnotationSession>;

namespace Galnoras.Core
{
    /// <summary>
    /// Defines service methods for the AnnotationSession entities.
    /// </summary>
    public class AnnotationSessionService : ServiceBase<IAnnotationSessionRepository>,
                                            IAnnotationSessionService
    {
        /// <summary>
        /// <see cref="AnnotationSessionService"/> constructor.
        /// </summary>
        /// <param name="repository">An <see cref="IAnnotationSessionRepository"/> instance.</param>
        public AnnotationSessionService(IAnnotationSessionRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Inserts a new AnnotationSession into the datasource.
        /// </summary>
        /// <param name="item">An AnnotationSession instance to insert</param>
        /// <returns>true if the instance was inserted in datasource; otherwise, false.</returns>
        public bool AddAnnotationSession(AnnotationSession item)
        {
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes an AnnotationSession from the datasource.
        /// </summary>
        /// <param name="item">An AnnotationSession instance to remove</param>
        /// <returns>true if the instance was removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotationSession(AnnotationSession item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an AnnotationSession in the datasource.
        /// </summary>
        /// <param name="item">An AnnotationSession instance to update.</param>
        /// <returns>true if the instance was updated; otherwise, false.</returns>
        public bool UpdateAnnotationSession(AnnotationSession item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets an AnnotationSession by its ID from the datasource.
        /// </summary>
        /// <param name="id">The ID of an AnnotationSession instance to find.</param>
        /// <returns>An AnnotationSession instance.</returns>
        public AnnotationSession GetAnnotationSession(long id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        /// <summary>
        /// Gets an AnnotationSession by its document from the datasource.
        /// </summary>
        /// <param name="documentId">The ID of the document the AnnotationSession belongs to.</param>
        /// <returns>An AnnotationSession instance.</returns>
        public AnnotationSession GetDocumentSession(decimal documentId)
        {
            Throw.IfNotGreater(documentId, 0, "documentId");
            return _repository.GetDocumentSession(documentId);
        }
    }
}
