/*
 * Collection of ICodeTable items that lists names, fetches one item by name, and returns
 * IRenderState2 entries, either the current one or all with a given name.
 */
using System.Collections.Generic;

internal interface IPropertyCollection2 {
    string[] GetNames();
    System.Collections.Generic.IEnumerable<ICodeTable> GetItems();
    ICodeTable GetItem(string name);
    IRenderState2 GetCurrentState();
    System.Collections.Generic.List<IRenderState2> GetItemsByName(string name);
}
