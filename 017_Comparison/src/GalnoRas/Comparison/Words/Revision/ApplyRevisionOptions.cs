using System.Collections.Generic;

namespace GalnoRas.Comparison.Words.Revision
{
    /// <summary>
    /// Represents revision options
    /// </summary>
    public class ApplyRevisionOptions
    {
        /// <summary>
        /// Null until assigned; the getter returns the stored list itself, not a copy.
        /// </summary>
        private List<RevisionInfo> changes;
        /// <summary>
        /// Stored independently of Changes; nothing here decides which one applies.
        /// </summary>
        private RevisionAction commonHandler;

        /// <summary>
        /// Gets or sets a list of document changes
        /// </summary>
        public List<RevisionInfo> Changes
        {
            get { return changes; }
            set { changes = value; }
        }

        /// <summary>
        /// Gets or sets a common handler for all changes
        /// </summary>
        public RevisionAction CommonHandler
        {
            get { return commonHandler; }
            set { commonHandler = value; }
        }
    }
}
