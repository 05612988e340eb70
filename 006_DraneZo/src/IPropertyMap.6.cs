/// <summary>
/// Symbol map that can also be enumerated as string-keyed IPdfObject pairs, with a long list of
/// parameterless getters. These return INumericValue2, INamedValue2, IActivatable, ArrayOperand,
/// IPathSource2 or IPdfObject values. SetValue takes no argument and returns an IPathSource2, like
/// GetPathSource. Clear is the only member returning void.
/// </summary>
internal interface IPropertyMap : ISymbolMap, IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{INumericValue2 GetKeys2();
	INumericValue2 GetValues2();
	INumericValue2 GetEntries();
	INumericValue2 GetFirstKey();
	ArrayOperand GetOwner3();
	INamedValue2 GetIndex();
	IActivatable GetName();
	INumericValue2 GetCount();
	ArrayOperand GetArray();
	IPathSource2 GetPathSource();
	IPdfObject GetItem();
	IPathSource2 SetValue();
	IPdfObject GetFirst();
	IPdfObject GetLast();
	IPdfObject GetNext();
	IPdfObject GetPrevious();
	INumericValue2 GetSize();
	INumericValue2 GetCapacity();
	IActivatable GetPath();
	IPdfObject GetRoot();
	IPdfObject GetState();
	INumericValue2 GetDepth();
	INumericValue2 GetLimit();
	IActivatable GetSource();
	IActivatable GetTarget();
	void Clear();
}
