/*
 * Service contract for Annotation. Add, remove and update carry ChangesMade and Log, and lookups
 * work by long id or string GUID. It also offers page-aware lists by session or by layer and a
 * bulk removal for one layer.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAnnotationService
    {

        [ChangesMade(typeof(Annotation))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAnnotation(Galnoras.Data.Annotation item);

        [ChangesMade(typeof(Annotation))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotation(Galnoras.Data.Annotation item);

        [ChangesMade(typeof(Annotation))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAnnotation(Galnoras.Data.Annotation item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Annotation GetAnnotation(long id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.Annotation GetAnnotation(string guid);

        /// <summary>
        /// pageNumber is an optional int? that defaults to null. A default declared on an interface
        /// applies only to calls made through the interface type.
        /// </summary>
        Galnoras.Data.Annotation[] GetSessionAnnotations(long sessionId, int? pageNumber = null);
        Galnoras.Data.Annotation[] GetLayerAnnotations(long layerId, int? pageNumber = null);
   
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        void RemoveLayerAnnotations(long layerId);
   
    }
}
