/*
 * Orders strings by raw UTF-16 code unit values through string.CompareOrdinal, and one stateless
 * instance is shared through Default; a non-string argument fails the cast.
 */
using System.Collections;
using Aspose.Cells.Internal;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>Case sensitive comparer for ordinal strings.</summary>
    internal class StringOrdinalComparer : IComparer
    {
        private StringOrdinalComparer()
        {
        }

        public int Compare(object a, object b)
        {
            return string.CompareOrdinal((string)a, (string)b);
        }

        public static readonly IComparer Default = new StringOrdinalComparer();
    }
}
