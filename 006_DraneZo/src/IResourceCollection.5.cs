/*
 * COM-visible collection with first and last qlk nodes, a LinkedList of qlk nodes, a list of aav
 * items and a check by name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
[ComVisible(true)]
[jcd((oad)1)]
internal interface IResourceCollection : IDocumentModel2
{
	qlk GetFirst();
	void SetFirst(qlk value);
	qlk GetLast();
	void SetLast(qlk value);
	List<aav> GetItems();
	LinkedList<qlk> GetNodes();
	bool Contains(string name);
}
