using System.Collections.Generic;

using Galnoras.Auxiliary;
using Galnoras.Data;
using Galnoras.Common;

using IRepository = Galnoras.Data.IRepository<Galnoras.Data.AnnotationCollaborator>;

namespace Galnoras.Core
{
    /// <summary>
    /// Defines the service methods associated with AnnotationCollaborator entities.
    /// </summary>
    public class AnnotationCollaboratorService : ServiceBase<IAnnotationCollaboratorRepository>,
                                                 IAnnotationCollaboratorService
    {
        /// <summary>
        /// <see cref="AnnotationCollaboratorService"/> constructor.
        /// </summary>
        /// <param name="repository">An <see cref="IAnnotationCollaboratorRepository"/> instance to operate on.</param>
        public AnnotationCollaboratorService(IAnnotationCollaboratorRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Inserts a new AnnotationCollaborator into the datasource.
        /// </summary>
        /// <param name="item">An AnnotationCollaborator instance to insert</param>
        /// <returns>true if the instance was inserted in datasource; otherwise, false.</returns>
        public bool AddAnnotationCollaborator(AnnotationCollaborator item)
        {
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        public AnnotationCollaborator AddAnnotationCollaborator(long sessionId, long userId, AnnotationReviewerRights? accessRights = null )
        {
            Throw.IfNotGreater(sessionId, 0, "sessionId");
            Throw.IfNotGreater(userId, 0, "userId");

            var item = new AnnotationCollaborator()
            {
                AnnotationSessionId = sessionId,
                UserId              = userId,
                JoinedOn            = System.DateTime.Now.ToUniversalTime(),
                AccessRights        = (int?)accessRights,
                Color               = new System.Random().Next(0xffffff),
            };

            bool success = _repository.Add(item);

            if ( success )
            {
                return item;
            }

            return null;
        }

        /// <summary>
        /// Removes an AnnotationCollaborator from the datasource.
        /// </summary>
        /// <param name="item">An AnnotationCollaborator instance to remove</param>
        /// <returns>true if the instance was removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotationCollaborator(AnnotationCollaborator item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Removes AnnotationCollaborators from the datasource.
        /// </summary>
        /// <param name="items">AnnotationCollaborators to remove</param>
        /// <returns>true if the instances were removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotationCollaborators(AnnotationCollaborator[] items)
        {
            Throw.IfNull(items, "items");
            return _repository.Remove(items);
        }

        /// <summary>
        /// Updates an AnnotationCollaborator in the datasource.
        /// </summary>
        /// <param name="item">An AnnotationCollaborator instance to update.</param>
        /// <returns>true if the instance was updated; otherwise, false.</returns>
        public bool UpdateAnnotationCollaborator(AnnotationCollaborator item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets an AnnotationCollaborator by its ID from the datasource.
        /// </summary>
        /// <param name="id">The ID of an AnnotationCollaborator instance to find.</param>
        /// <returns>An AnnotationCollaborator instance.</returns>
        public AnnotationCollaborator GetAnnotationCollaborator(long id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        /// <summary>
        /// Gets annotation session collaborators related to a specific annotation session.
        /// </summary>
        /// <param name="sessionId">A session the users are going to get collaborators for.</param>
        /// <returns>
        /// The collection of users renlevexting on a session <paramref name="sessionId"/>.
        /// </returns>
        public AnnotationCollaborator[] GetSessionCollaborators( long sessionId ) 
        {
            Throw.IfNotGreater(sessionId, 0, "sessionId");
            return _repository.GetSessionCollaborators(sessionId);
        }
    }
}
