/*
 * Lists symbol names and appends the layout nodes for a given name into a caller's list.
 */
using System.Collections.Generic;

internal interface ISymbolProvider
{
	bool HasItems();

	string[] Names();

	void Collect(string name, List<LayoutNode9> nodes);
}
