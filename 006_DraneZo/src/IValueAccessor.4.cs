/*
 * Untyped accessor over tree-like items. It covers owner, parent and root links, names, lengths,
 * indexes and ranges, child and item access, and combining, cloning, hashing and comparing, with
 * several methods keyed by border styles.
 */
using System.Dynamic;
using System.Linq.Expressions;

internal interface IValueAccessor
{
	object GetValue(IBorderStyle style);
	object GetOwner(object item);
	object GetParent(object item);
	object GetRoot();
	object Compare(CompareContext context, IBorderStyle first, IBorderStyle second, ComparisonMode mode);
	bool IsAttached(object item);
	void SetOwner(object item, object owner);
	object Combine(object first, object second);
	object Clone(object item);
	int GetHashValue(object item);
	object Combine(IBorderStyle style, object item);
	/// <summary>
	/// Together with the overloads around it, GetValue selects a value by a style, by an index with
	/// a style, by an index with a style and a name, or by an index with a name.
	/// </summary>
	object GetValue(int index, IBorderStyle style);
	object GetValue(int index, IBorderStyle style, string name);
	object GetValue(int index, string name);
	int GetLength(object item);
	void SetLength(object item, int length);
	string GetName(object item);
	void SetName(object item, string name);
	IBorderStyle GetKey(object item);
	/// <summary>
	/// SetRange takes its start and end as styles, while GetStart and GetEnd return ints.
	/// </summary>
	void SetRange(object item, IBorderStyle start, IBorderStyle end);
	int GetStart(object item);
	int GetEnd(object item);
	object GetItem(object item, int index);
	void SetItem(object item, int index, object value);
	object GetChild(object item, int index);
	int GetCount(object item);
	object GetFirst(object item);
	void Add(object item, object value);
	int GetIndex(object item);
	void SetIndex(object item, int index);
	/// <summary>
	/// Replace takes a start and a length within the item, and the value to put there.
	/// </summary>
	void Replace(object item, int start, int length, object value);
}
