/*
 * Supplies one node walker or the whole list, with a check for whether any exist.
 */
using System.Collections.Generic;

internal interface IItemProvider {
INodeWalker GetItem();
List<INodeWalker> GetItems();
bool HasItems();
}
