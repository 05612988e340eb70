/*
 * Named item with a value, namespace and length, indexable by position and searchable by name.
 */
using System.Runtime.CompilerServices;

internal interface IAttributeSet
{
	string GetName();

	string GetValue();

	string GetNamespace();

	int GetLength();

	[IndexerName("Item")]
	INamedSource this[int index]
	{
		get;
	}

	INamedSource Find(string name);
}
