using Galnoras;

using Galnoras.Data;
using Galnoras.Common;

namespace Galnoras.Core
{
    public interface IAnnotationRenlevextorService
    {

        [ChangesMade(typeof(AnnotationRenlevextor))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        bool AddAnnotationRenlevextor(Galnoras.Data.AnnotationRenlevextor item);

        /// <summary>
        /// Returns the created renlevextor instead of a bool. accessRights defaults to null when
        /// omitted.
        /// </summary>
        [ChangesMade(typeof(AnnotationRenlevextor))]
        [Log(LogExceptionType.AddEntityExceptionType, true)]
        AnnotationRenlevextor AddAnnotationRenlevextor(long sessionId, long userId, AnnotationReviewerRights? accessRights = null);

        [ChangesMade(typeof(AnnotationRenlevextor))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotationRenlevextor(Galnoras.Data.AnnotationRenlevextor item);

        /// <summary>
        /// Takes an array, and one bool answers for the whole array.
        /// </summary>
        [ChangesMade(typeof(AnnotationRenlevextor))]
        [Log(LogExceptionType.RemoveEntityExceptionType, true)]
        bool RemoveAnnotationRenlevextors(Galnoras.Data.AnnotationRenlevextor[] items);
        

        [ChangesMade(typeof(AnnotationRenlevextor))]
        [Log(LogExceptionType.UpdateEntityExceptionType, true)]
        bool UpdateAnnotationRenlevextor(Galnoras.Data.AnnotationRenlevextor item);


        [Log(LogExceptionType.GetEntityByIdExceptionType, true)]
        Galnoras.Data.AnnotationRenlevextor GetAnnotationRenlevextor(long id);

        /// <summary>
        /// Session ids are long here, unlike the decimal document ids used elsewhere. This finder
        /// carries no Log attribute.
        /// </summary>
        Galnoras.Data.AnnotationRenlevextor[] GetSessionRenlevextors(long sessionId);
    }
}
