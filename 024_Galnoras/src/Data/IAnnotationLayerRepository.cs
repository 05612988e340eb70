/*
 * Repository for AnnotationLayer records, adding lookup of a layer by a long session id.
 */
namespace Galnoras.Data
{
    public interface IAnnotationLayerRepository : IRepository<AnnotationLayer>
    {
        AnnotationLayer GetAnnotationLayerbySessionid(long id);
    }
}
