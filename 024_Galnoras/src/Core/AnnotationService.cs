using Galnoras.Data;
using Galnoras.Auxiliary;

using System.Linq;

using IRepository = Galnoras.Data.IRepository<Galnoras.Data.Annotation>;

namespace Galnoras.Core
{
    /// <summary>
    /// Defines the service methods associated with Annotation entities.
    /// </summary>
    public class AnnotationService : ServiceBase<IAnnotationRepository>,
                                     IAnnotationService
    {
        /// <summary>
        /// <see cref="AnnotationService"/> constructor.
        /// </summary>
        /// <param name="repository">An <see cref="IAnnotationRepository"/> instance to operate on.</param>
        public AnnotationService(IAnnotationRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// Inserts a new Annotation into the datasource.
        /// </summary>
        /// <param name="item">An Annotation instance to insert</param>
        /// <returns>true if the instance was inserted in datasource; otherwise, false.</returns>
        public bool AddAnnotation(Annotation item)
        {
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes an Annotation from the datasource.
        /// </summary>
        /// <param name="item">An Annotation instance to remove</param>
        /// <returns>true if the instance was removed from datasource; otherwise, false.</returns>
        public bool RemoveAnnotation(Annotation item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an Annotation in the datasource.
        /// </summary>
        /// <param name="item">An Annotation instance to update.</param>
        /// <returns>true if the instance was updated; otherwise, false.</returns>
        public bool UpdateAnnotation(Annotation item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Gets an Annotation by its ID from the datasource.
        /// </summary>
        /// <param name="id">The ID of an Annotation instance to find.</param>
        /// <returns>An Annotation instance.</returns>
        public Annotation GetAnnotation(long id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }

        /// <summary>
        /// Gets an Annotation by its GUID from the datasource.
        /// </summary>
        /// <param name="guid">The GUID of an Annotation instance to find.</param>
        /// <returns>An Annotation instance.</returns>
        public Annotation GetAnnotation(string guid)
        {
            Throw.IfNull(guid, "guid");
            return _repository.GetAnnotation(guid);
        }

        /// <summary>
        /// Gets the annotations on a layer from the datasource.
        /// </summary>
        /// <param name="layerId">The ID of an AnnotationLayer instance to look for annotation in.</param>
        /// <param name="pageNumber">page number for filtration</param>
        /// <returns>A collection of annotations.</returns>
        public Annotation[] GetLayerAnnotations(long layerId, int? pageNumber = null)
        {
            Throw.IfNotGreater(layerId, 0, "layerId");
            return _repository.GetLayerAnnotations(layerId, pageNumber);
        }

        /// <summary>
        /// Gets all layer's in a session annotations.
        /// </summary>
        /// <param name="sessionId">layer's session identifier</param>
        /// <param name="pageNumber">page number for filtration</param>
        /// <returns>a collection of annotations</returns>
        public Annotation[] GetSessionAnnotations(long sessionId, int? pageNumber = null) 
        {
            Throw.IfNotGreater(sessionId, 0, "sessionId");
            return _repository.GetSessionAnnotations(sessionId, pageNumber);
        }

        /// <summary>
        /// Removes all annotations from layer
        /// </summary>
        /// <param name="layerId">layer will be cleared</param>
        public void RemoveLayerAnnotations(long layerId) 
        {
            Throw.IfNotGreater(layerId, 0, "layerId");
            Annotation[] annotations = _repository.GetLayerAnnotations(layerId, null);
            _repository.Remove(annotations);
        }
    }
}
