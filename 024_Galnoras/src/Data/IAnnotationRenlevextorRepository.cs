namespace Galnoras.Data
{
    public interface IAnnotationRenlevextorRepository : IRepository<AnnotationRenlevextor>
    {
        /// <summary>
        /// Renlevextors are selected per annotation session by long session id.
        /// </summary>
        AnnotationRenlevextor[] GetSessionRenlevextors(long sessionId);
    }
}
