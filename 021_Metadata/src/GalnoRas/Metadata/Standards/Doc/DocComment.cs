using System;

namespace GalnoRas.Metadata.Standards.Doc
{
    /// <summary>
    /// Represents a comment of a document in .doc format.
    /// </summary>
    public sealed class DocComment
    {
        /// <summary>
        /// Plain holder for one review comment. All three values stay settable after construction.
        /// </summary>
        private string _author;
        private string _initials;
        private DateTime _createdDate;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocComment"/> class.
        /// </summary>
        /// <param name="author">The author of the comment.</param>
        /// <param name="initials">The initials.</param>
        /// <param name="createdDate">Date of creation.</param>
        public DocComment(string author, string initials, DateTime createdDate)
        {
            // Values are stored as given, with no validation. A null author or null initials are
            // kept and returned as null.
            Author = author;
            Initials = initials;
            CreatedDate = createdDate;
        }

        /// <summary>
        /// Gets the author.
        /// </summary>
        public string Author
        {
            get
            {
                return _author;
            }
            set
            {
                _author = value;
            }
        }

        /// <summary>
        /// Gets the initials.
        /// </summary>
        public string Initials
        {
            get
            {
                return _initials;
            }
            set
            {
                _initials = value;
            }
        }

        /// <summary>
        /// Gets the created date.
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                _createdDate = value;
            }
        }

    }
}
