/*
 * Repository for Annotation records: lookup by guid and listings per session or per layer, each
 * with an optional nullable page number.
 */
namespace Galnoras.Data
{
    public interface IAnnotationRepository : IRepository<Annotation>
    {
        Annotation GetAnnotation(string guid);

        Annotation[] GetSessionAnnotations(decimal sessionId, int? pageNumber = null);

        Annotation[] GetLayerAnnotations(decimal layerId, int? pageNumber = null);
    }
}
