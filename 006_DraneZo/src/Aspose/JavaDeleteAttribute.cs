using System;

namespace Aspose
{
    /// <summary>
    /// Marks code that is removed when the library is ported.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    [JavaDelete("Autoporter functionality. Not needed in java.")]
    public class JavaDeleteAttribute : Attribute
    {
        /// <summary>
        /// The comment attached to the attribute.
        /// </summary>
        private string comment;

        /// <summary>
        /// Initializes a new instance with the given comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public JavaDeleteAttribute(string comment)
        {
            // Only stores the text; nothing in this attribute reads it back or acts on it.
            this.comment = comment;
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment
        {
            // Plain get and set pair; the comment may be changed after construction, even to null.
            get => this.comment;
            set => this.comment = value;
        }
    }
}
