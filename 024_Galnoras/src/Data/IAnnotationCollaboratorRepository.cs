namespace Galnoras.Data
{
    public interface IAnnotationCollaboratorRepository : IRepository<AnnotationCollaborator>
    {
        /// <summary>
        /// Collaborators are selected per annotation session by long session id.
        /// </summary>
        AnnotationCollaborator[] GetSessionCollaborators(long sessionId);
    }
}
