/*
 * Pairs an operation kind with a text fragment and gives the pair value semantics: Equals,
 * GetHashCode and ToString all work from just these two parts. Instances are created and changed
 * only inside the assembly.
 */
using System;
using System.Linq;
using System.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Operation with string result of Diff creating operation
    /// </summary>
    public class DiffOperation: IEquatable<DiffOperation>
    {
        private Operation _op;
        private string _text;

        internal DiffOperation(Operation op, string text)
        {
            Operation = op;
            Text = text;
        }

        /// <summary>
        /// Gets the operation information
        /// </summary>
        public Operation Operation
        {
            get { return this._op; }
            internal set { this._op = value; }
        }

        /// <summary>
        /// Gets the text
        /// </summary>
        public string Text
        {
            get { return this._text; }
            internal set { _text = value; }
        }
        /// <summary>
        /// Anything that is not a DiffOperation becomes null through the as cast and so compares
        /// unequal.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null)
                return false;
            return Equals(other as DiffOperation);
        }
        public bool Equals(DiffOperation op)
        {
            if (op == null)
                return false;
            // String equality here compares by value, so two null texts also match.
            if (op.Text == Text && op.Operation == Operation)
                return true;
            return false;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(StringTable2.GetString2(-1500119600));
            sb.Append(':').Append(' ');
            sb.Append((object)this.Operation).Append(',').Append(' ').Append('"');
            // Newlines print as a pilcrow so the output stays on one line; null text prints as
            // empty quotes.
            sb.Append(this.Text != null ? this.Text.Replace('\n', '¶') : string.Empty).Append('"');
            return sb.ToString();
        }

        public override int GetHashCode()
        {
            Operation operation;
            // Null text adds 0, giving 391 * 23 = 8993 plus the operation hash; pairs equal under
            // Equals always get the same hash.
            return (391 + (this.Text != null ? this.Text.GetHashCode() : 0)) * 23 + (operation = this.Operation).GetHashCode();
        }
    }
}
