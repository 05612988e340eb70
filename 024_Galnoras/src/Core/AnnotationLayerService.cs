using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Defines the service methods associated with AnnotationLayer entities.
    /// </summary>
    public class AnnotationLayerService : ServiceBase<IAnnotationLayerRepository>, IAnnotationLayerService
    {
        /// <summary>
        /// <see cref="AnnotationLayerService"/> constructor.
        /// </summary>
        /// <param name="repository">An <see cref="IAnnotationLayerRepository"/> instance to operate on.</param>
        public AnnotationLayerService(IAnnotationLayerRepository repository) : base(repository)
        {
        }

        #region Annotation Layer CRUD

        /// <summary>
        /// Inserts a new AnnotationLayer into the datasource.
        /// </summary>
        /// <param name="item">An AnnotationLayer instance to insert</param>
        /// <returns>true if the instance was inserted in datasource; otherwise, false.</returns>
        public bool AddAnnotationLayer(AnnotationLayer item)
        {
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes an AnnotationLayer from the datasource.
        /// </summary>
        /// <param name="item">An AnnotationLayer instance to remove</param>
        /// <returns>true if the instance was removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotationLayer(AnnotationLayer item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an AnnotationLayer in the datasource.
        /// </summary>
        /// <param name="item">An AnnotationLayer instance to update.</param>
        /// <returns>true if the instance was updated; otherwise, false.</returns>
        public bool UpdateAnnotationLayer(AnnotationLayer item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets an AnnotationLayer by its ID from the datasource.
        /// </summary>
        /// <param name="id">The ID of an AnnotationLayer instance to find.</param>
        /// <returns>An AnnotationLayer instance.</returns>
        public AnnotationLayer GetAnnotationLayer(long id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        #endregion

        /// <summary>
        /// Get AnnotationLayer by AnnotationSession ID
        /// </summary>
        /// <param name="id">AnnotationSession ID</param>
        /// <returns>AnnotationLayer for AnnotationSession</returns>
        public AnnotationLayer GetAnnotationLayerbySessionid(long id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.GetAnnotationLayerbySessionid(id);
        }
    }
}
