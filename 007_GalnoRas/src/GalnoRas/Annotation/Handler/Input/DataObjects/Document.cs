using System;
using System.Collections.Generic;
using GalnoRas.Annotation.Domain;

namespace GalnoRas.Annotation.Handler.Input.DataObjects
{
    /// <summary>
    /// Stores information about document and access permissions
    /// </summary>
    public class Document
        : IEntity
    {
        public Document()
        {
            // Starts Collaborators as an empty list so a new document can take collaborators
            // without a null check. A caller can still assign null through the setter.
            this.Collaborators = new List<AnnotationCollaborator>();
        }
        public long Id { get; set; }
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        public DocumentType DocumentType { get; set; }
        public long OwnerId { get; set; }
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the document collaborators.
        /// </summary>
        /// <value>
        /// The collaborators.
        /// </value>
        public List<AnnotationCollaborator> Collaborators { get; set; }

        public int? SharedLinkAccessRights { get; set; }

        long IEntity.Id
        {
            get { return this.Id; }
            set { this.Id = value; }
        }
    }
}
