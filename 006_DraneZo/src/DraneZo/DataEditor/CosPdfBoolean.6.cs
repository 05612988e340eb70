/*
 * Wraps a single boolean as a read-only PDF primitive that compares and hashes by its value and
 * converts into an engine boolean object; the node passed to ToCosObject is not used.
 */
using System.Dynamic;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfBoolean : CosPdfPrimitive
    {
        private readonly bool value;

        public CosPdfBoolean(bool value)
        {
            this.value = value;
        }

        public bool Value => this.value;

        public override CosPdfBoolean ToCosPdfBoolean() => this;

        /// <summary>
        /// Gives the .NET form, True or False.
        /// </summary>
        public override string ToString() => this.value.ToString();

        public override int GetHashCode() => this.value.GetHashCode();

        public override bool Equals(object obj)
        {
            CosPdfBoolean typedObj = obj as CosPdfBoolean;
            if (typedObj == null)
                return false;

            return this.value == typedObj.value;
        }

        internal override IPdfObject ToCosObject(IDocumentNode filler) => new CosBooleanObject(this.value);
    }
}
