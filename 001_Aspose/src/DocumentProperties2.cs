/*
 * Holds export state with an ordered list, a hashtable, a sorted list, a string and a sealed flag.
 * The constructor sets only Context and leaves SortedItems null.
 */
using System.Collections;

internal sealed class DocumentProperties2
{
	#region Fields

	[FieldFlag]
	internal ExportState Context;

	internal System.Collections.ArrayList _order = new System.Collections.ArrayList();

	internal System.Collections.Hashtable Lookup = new System.Collections.Hashtable();

	internal string _continuedValue;

	internal bool IsSealed;

	internal System.Collections.SortedList SortedItems;

	#endregion

	#region Constructors and Destructors

	internal DocumentProperties2( ExportState p )
	{
		this.Context = p;
	}

	#endregion
}
