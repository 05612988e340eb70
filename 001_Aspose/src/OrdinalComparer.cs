/*
 * Shared comparer that orders strings by UTF-16 code unit through string.CompareOrdinal.
 */
using System.Collections;

using System.Diagnostics;



internal sealed class OrdinalComparer : IComparer

{

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]

	public static readonly IComparer Instance = new OrdinalComparer();



	private OrdinalComparer()

	{

	}



	public int Compare(object x, object y)

	{

		// Non-string arguments fail the cast and throw InvalidCastException.
		return string.CompareOrdinal((string)x, (string)y);

	}

}
