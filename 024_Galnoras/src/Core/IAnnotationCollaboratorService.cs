using Galnoras;

using Galnoras.Data;
using Galnoras.Common;

namespace Galnoras.Core
{
    public interface IAnnotationCollaboratorService
    {

        [ChangesMade(typeof(AnnotationCollaborator))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAnnotationCollaborator(Galnoras.Data.AnnotationCollaborator item);

        /// <summary>
        /// Returns the created collaborator instead of a bool. accessRights defaults to null when
        /// omitted.
        /// </summary>
        [ChangesMade(typeof(AnnotationCollaborator))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        AnnotationCollaborator AddAnnotationCollaborator(long sessionId, long userId, AnnotationReviewerRights? accessRights = null);

        [ChangesMade(typeof(AnnotationCollaborator))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotationCollaborator(Galnoras.Data.AnnotationCollaborator item);

        /// <summary>
        /// Takes an array, and one bool answers for the whole array.
        /// </summary>
        [ChangesMade(typeof(AnnotationCollaborator))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotationCollaborators(Galnoras.Data.AnnotationCollaborator[] items);
        

        [ChangesMade(typeof(AnnotationCollaborator))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAnnotationCollaborator(Galnoras.Data.AnnotationCollaborator item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationCollaborator GetAnnotationCollaborator(long id);

        /// <summary>
        /// Session ids are long here, unlike the decimal document ids used elsewhere. This finder
        /// carries no Log attribute.
        /// </summary>
        Galnoras.Data.AnnotationCollaborator[] GetSessionCollaborators(long sessionId);
    }
}
