/*
 * Object collection with an int indexer whose metadata name is Item. It adds lookup by name, first
 * and last names, clearing, moving between positions and inserting.
 */
using System.Runtime.CompilerServices;

internal interface IIndexedCollection2 : fnt, IExpressionEvaluator
{
    [IndexerName("Item")]
    object this[int p0] { get; set; }

    object GetTypedItem<T>();
    string GetByName(string p0);
    void Clear();
    void Move(int p0, int p1);
    string GetFirstName();
    string GetLastName();
    void Insert(int p0);
}
