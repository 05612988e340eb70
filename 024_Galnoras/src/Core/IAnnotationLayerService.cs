/*
 * Service contract for AnnotationLayer. Add, remove and update return a bool and each carries
 * ChangesMade for AnnotationLayer plus Log. Two lookups each take a long: one as the layer id and
 * one named for a session id.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAnnotationLayerService
    {

        [ChangesMade(typeof(AnnotationLayer))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAnnotationLayer(Galnoras.Data.AnnotationLayer item);

        [ChangesMade(typeof(AnnotationLayer))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotationLayer(Galnoras.Data.AnnotationLayer item);

        [ChangesMade(typeof(AnnotationLayer))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAnnotationLayer(Galnoras.Data.AnnotationLayer item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationLayer GetAnnotationLayer(long id);

        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationLayer GetAnnotationLayerbySessionid(long id);
    }
}
