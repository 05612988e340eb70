using System;
using System.Linq;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Diff operation.        
    /// </summary>  
    public class DiffOperation : IEquatable<DiffOperation>
    {
        /// <summary>
        /// Outside code only has getters, so an instance cannot change after the internal
        /// constructor builds it.
        /// </summary>
        private Operation operation;
        private string text;

        /// <summary>
        /// Operation type.
        /// </summary>
        public Operation Operation
        {
            get { return operation; }
        }

        internal void SetOperation(Operation value)
        {
            operation = value;
        }

        /// <summary>
        /// Operation text.
        /// </summary>
        public string Text
        {
            get { return text; }
        }

        internal void SetText(string value)
        {
            text = value;
        }

        internal DiffOperation(Operation operation, string text)
        {
            SetOperation(operation);
            SetText(text);
        }

        /// <summary>
        /// Indicates whether this has the same Operation and Text as the specified other. 
        /// </summary>
        /// <param name="other">an other to compare to this.</param>
        /// <returns>True if this has the same Operation and Text as the specified other.</returns>
        public override bool Equals(object other)
        {
            // A non-DiffOperation becomes null through the as cast, which the typed Equals treats
            // as not equal.
            return other != null && Equals(other as DiffOperation);
        }

        /// <summary>
        /// Indicates whether this DiffOperation has the same Operation and Text as the other DiffOperation.
        /// </summary>
        /// <param name="op">an other to compare to this.</param>
        /// <returns>True if this has the same Operation and Text as the specified other.</returns>
        public bool Equals(DiffOperation op)
        {
            if (op == null) return false;

            // Text uses string equality first, so two null texts count as matching.
            if (op.Text == Text)
                return op.Operation == Operation;
            return false;
        }

        /// <summary>
        /// Returns a string that represents the current DiffOperation.
        /// </summary>
        /// <returns>a string that represents the current DiffOperation.</returns>
        public override string ToString()
        {
            // Each newline in Text is shown as ¶ to keep the output on one line, e.g. "a\nb"
            // prints as "a¶b".
            var sb = new System.Text.StringBuilder(nameof(DiffOperation))
                .Append(':').Append(' ')
                .Append(Operation).Append(',').Append(' ')
                .Append('"').Append(Text?.Replace('\n', '¶')).Append('"');

            return sb.ToString();
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>a hash code from this DiffOperation by its Operation and Text.</returns>
        public override int GetHashCode()
        {
            // This hashes the same two fields Equals compares, and a null Text counts as 0. If
            // Text hashes to 10 and Operation to 1, the result is (391+10)*23+1 = 9224.
            return (391 + (Text == null ? 0 : Text.GetHashCode())) * 23 + Operation.GetHashCode();
        }
    }
}
