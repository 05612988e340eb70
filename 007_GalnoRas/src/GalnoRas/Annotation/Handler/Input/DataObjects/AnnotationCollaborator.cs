namespace GalnoRas.Annotation.Handler.Input.DataObjects
{
    /// <summary>
    /// Stores collaborators who have certain access rights for documents annotations
    /// </summary>
    public class AnnotationCollaborator
        : IEntity
    {
        public long Id { get; set; }
        public long DocumentId { get; set; }
        public long UserId { get; set; }
        public int? AccessRights { get; set; }
        public int? Color { get; set; }

        /// <summary>
        /// Forwards to the public Id so the repository contract and direct callers share one
        /// identifier.
        /// </summary>
        long IEntity.Id
        {
            get { return this.Id; }
            set { this.Id = value; }
        }
    }
}
