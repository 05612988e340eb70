/*
 * Graphics context holding an INode3 value and a resource group scope, both settable, plus a list
 * of scope items.
 */
using DraneZo;
using System.Collections.Generic;


#pragma warning disable 1591

internal interface IScopedValue : IGraphicsContext2
{
	IResourceGroup GetScope();
	INode3 GetValue();
	List<ScopeItem> GetItems();
	void SetValue(INode3 value);
	void SetScope(IResourceGroup scope);
}
#pragma warning restore 1591
