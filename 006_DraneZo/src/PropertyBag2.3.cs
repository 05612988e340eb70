/*
 * String-keyed bag: Contains checks for a key, and Set stores any object.
 */
using System.Runtime.CompilerServices;

internal interface PropertyBag2
{
	bool Contains(string p0);

	void Set(string p0, object p1);
}
