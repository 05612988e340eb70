/*
 * Processes lists of list items, optionally with a level argument, and offers a CanProcess check
 * in the same two forms. It also filters items by start and count, and gets keys for resolved
 * objects and applies them within a process context.
 */
using System.Collections.Generic;

internal interface IListProcessor : ILayoutNode, IProcessor
{
	List<ListItem> Process(List<ListItem> items);

	List<ListItem> Process(List<ListItem> items, int level);

	string GetKey(ResolvedObject value);

	void Apply(ResolvedObject value, ProcessContext context);

	bool CanProcess(List<ListItem> items);

	bool CanProcess(List<ListItem> items, int level);

	List<ListItem> FilterItems(List<ListItem> items, int start, int count);
}
