/*
 * Groups annotations within one annotation session under a name and an integer permissions value.
 * It uses plain get/set properties and an explicit IEntity.Id that forwards to the public Id.
 */
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class AnnotationLayer : IEntity
    {
        private long _id;
        private long _annotationSessionId;
        private string _name;
        /// <summary>
        /// A plain int that this class does not interpret; it reads 0 when never set.
        /// </summary>
        private int _permissions;
        private AnnotationSession _annotationSession;
        private ICollection<Annotation> _annotations;

        public AnnotationLayer()
        {
            // Seeded with an empty set so that annotations can be added to a new layer without a
            // null check. Assigning null through the setter removes that guarantee.
            Annotations = new HashSet<Annotation>();
        }

        long IEntity.Id
        {
            get { return Id; }
            set { Id = value; }
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long AnnotationSessionId
        {
            get { return _annotationSessionId; }
            set { _annotationSessionId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Permissions
        {
            get { return _permissions; }
            set { _permissions = value; }
        }

        public virtual AnnotationSession AnnotationSession
        {
            get { return _annotationSession; }
            set { _annotationSession = value; }
        }

        public virtual ICollection<Annotation> Annotations
        {
            get { return _annotations; }
            set { _annotations = value; }
        }
    }
}
