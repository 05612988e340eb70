/*
 * Repository for AnnotationSession records, read for one document id or listed as an array.
 */
namespace Galnoras.Data
{
    public interface IAnnotationSessionRepository : IRepository<AnnotationSession>
    {
        AnnotationSession GetDocumentSession(decimal documentId);

        AnnotationSession[] GetDocumentSessions();
    }
}
