using System.Collections;
using Aspose.Cells.Internal;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>Java-style sorted list of string keys and objects as values.</summary>
	internal class SortedStringList : SortedList
	{
        public SortedStringList() : this(true) 
        { 
        }

        /// <summary>
        /// Ordinal comparison orders keys by UTF-16 code unit, not by culture; the parameterless
        /// constructor is case-sensitive.
        /// </summary>
        public SortedStringList(bool isCaseSensitive)
            : base(isCaseSensitive ? (IComparer)StringOrdinalComparer.Default
                                   : (IComparer)StringOrdinalIgnoreCaseComparer.Default)
        {
        }
	}
}
