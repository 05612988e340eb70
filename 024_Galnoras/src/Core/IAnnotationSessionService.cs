/*
 * Service contract for AnnotationSession. Add, remove and update are each tagged with ChangesMade
 * for AnnotationSession and with Log, and lookups work by long session id and by decimal document
 * id.
 */
using Galnoras;

using Galnoras.Data;

namespace Galnoras.Core
{
    public interface IAnnotationSessionService
    {

        [ChangesMade(typeof(AnnotationSession))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAnnotationSession(Galnoras.Data.AnnotationSession item);

        [ChangesMade(typeof(AnnotationSession))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotationSession(Galnoras.Data.AnnotationSession item);

        [ChangesMade(typeof(AnnotationSession))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAnnotationSession(Galnoras.Data.AnnotationSession item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationSession GetAnnotationSession(long id);

        /// <summary>
        /// The document id is decimal, the same type the document contracts use for document ids,
        /// while the session id above is a long.
        /// </summary>
        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationSession GetDocumentSession(decimal documentId);
    }
}
