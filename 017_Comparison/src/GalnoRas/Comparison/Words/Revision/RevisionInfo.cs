using ZenbeMex;
namespace GalnoRas.Comparison.Words.Revision
{
    /// <summary>
    /// Represents an instance of RevisionInfo class. 
    /// </summary>
    public class RevisionInfo
    {

        /// <summary>
        /// GetRevisions fills these fields. The caller changes only Action and then passes the
        /// entries back through ApplyRevisionOptions.Changes.
        /// </summary>
        private RevisionAction _action;
        private string _text;
        private string _author;
        private RevisionType _type;
        /// <summary>
        /// The group is the key that ApplyRevisionChanges matches on. It is null for an ungrouped
        /// revision, and then Text is null as well.
        /// </summary>
        private RevisionGroup _revisionGroup;

        /// <summary>
        /// Initializes a new instance of the <see cref="RevisionInfo"/> class.
        /// </summary>
        public RevisionInfo() { }

        /// <summary>
        /// Gets and sets the accept or reject action for the revision change.
        /// </summary>
        public RevisionAction Action
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// Gets the revision group text.
        /// </summary>
        public string Text
        {
            get { return _text; }

        }

        internal void SetText(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Gets the author of the revision change. 
        /// </summary>
        public string Author
        {
            get { return _author; }

        }

        internal void SetAuthor(string author)
        {
            _author = author;
        }

        /// <summary>
        /// Gets the revision change type.
        /// </summary>
        public RevisionType Type
        {
            get { return _type; }

        }

        internal void SetType(RevisionType type)
        {
            _type = type;
        }

        /// <summary>
        /// Internal so that callers can change the action but cannot re-point an entry at a
        /// different group.
        /// </summary>
        internal RevisionGroup GetGroup()
        {
            return _revisionGroup;
        }

        internal void SetGroup(RevisionGroup revisionGroup)
        {
            _revisionGroup = revisionGroup;
        }
    }
}
