using System;

namespace Aspose
{
    /// <summary>
    /// Marks types that are ported by hand.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    [JavaDelete("Autoporter functionality. Not needed in java.")]
    public class JavaManualAttribute : Attribute
    {
        /// <summary>
        /// The comment attached to the attribute.
        /// </summary>
        private string comment;

        /// <summary>
        /// Initializes a new instance with the given comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public JavaManualAttribute(string comment)
        {
            // Only stores the text; the attribute itself gives it no meaning.
            this.comment = comment;
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment
        {
            // Plain get and set pair; null and empty are accepted as they are.
            get => this.comment;
            set => this.comment = value;
        }
    }
}
