using System.Collections.Generic;

using Galnoras.Auxiliary;
using Galnoras.Data;
using Galnoras.Common;

using IRepository = Galnoras.Data.IRepository<Galnoras.Data.AnnotationRenlevextor>;

namespace Galnoras.Core
{
    /// <summary>
    /// Defines the service methods associated with AnnotationRenlevextor entities.
    /// </summary>
    public class AnnotationRenlevextorService : ServiceBase<IAnnotationRenlevextorRepository>,
                                                 IAnnotationRenlevextorService
    {
        /// <summary>
        /// <see cref="AnnotationRenlevextorService"/> constructor.
        /// </summary>
        /// <param name="repository">An <see cref="IAnnotationRenlevextorRepository"/> instance to operate on.</param>
        public AnnotationRenlevextorService(IAnnotationRenlevextorRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Inserts a new AnnotationRenlevextor into the datasource.
        /// </summary>
        /// <param name="item">An AnnotationRenlevextor instance to insert</param>
        /// <returns>true if the instance was inserted in datasource; otherwise, false.</returns>
        public bool AddAnnotationRenlevextor(AnnotationRenlevextor item)
        {
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        public AnnotationRenlevextor AddAnnotationRenlevextor(long sessionId, long userId, AnnotationReviewerRights? accessRights = null )
        {
            Throw.IfNotGreater(sessionId, 0, "sessionId");
            Throw.IfNotGreater(userId, 0, "userId");

            var item = new AnnotationRenlevextor()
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
        /// Removes an AnnotationRenlevextor from the datasource.
        /// </summary>
        /// <param name="item">An AnnotationRenlevextor instance to remove</param>
        /// <returns>true if the instance was removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotationRenlevextor(AnnotationRenlevextor item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Removes AnnotationRenlevextors from the datasource.
        /// </summary>
        /// <param name="items">AnnotationRenlevextors to remove</param>
        /// <returns>true if the instances were removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotationRenlevextors(AnnotationRenlevextor[] items)
        {
            Throw.IfNull(items, "items");
            return _repository.Remove(items);
        }

        /// <summary>
        /// Updates an AnnotationRenlevextor in the datasource.
        /// </summary>
        /// <param name="item">An AnnotationRenlevextor instance to update.</param>
        /// <returns>true if the instance was updated; otherwise, false.</returns>
        public bool UpdateAnnotationRenlevextor(AnnotationRenlevextor item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets an AnnotationRenlevextor by its ID from the datasource.
        /// </summary>
        /// <param name="id">The ID of an AnnotationRenlevextor instance to find.</param>
        /// <returns>An AnnotationRenlevextor instance.</returns>
        public AnnotationRenlevextor GetAnnotationRenlevextor(long id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        /// <summary>
        /// Gets annotation session renlevextors related to a specific annotation session.
        /// </summary>
        /// <param name="sessionId">A session the users are going to get renlevextors for.</param>
        /// <returns>
        /// The collection of users renlevexting on a session <paramref name="sessionId"/>.
        /// </returns>
        public AnnotationRenlevextor[] GetSessionRenlevextors( long sessionId ) 
        {
            Throw.IfNotGreater(sessionId, 0, "sessionId");
            return _repository.GetSessionRenlevextors(sessionId);
        }
    }
}
