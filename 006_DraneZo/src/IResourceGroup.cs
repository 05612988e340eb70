/*
 * Node collection of string-keyed INode3 entries that groups six sub-collections, an index list
 * and a string-keyed pay map. Lookups find an INamedValue by an IFontProgram key, an
 * IContentBuilder2 value or a ResourceKey.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IResourceGroup : INodeCollection, INode3, IElementContext, IEnumerable<KeyValuePair<string, INode3>>, IEnumerable
{
	INodeCollection GetPrimary();

	INodeCollection GetSecondary();

	INodeCollection GetTertiary();

	INodeCollection GetQuaternary();

	INodeCollection GetQuinary();

	INodeCollection GetSenary();

	IChildList GetIndex();

	CharInfoCache<string, pay> GetMap();

	INamedValue FindByKey(IFontProgram key);

	INamedValue FindByValue(IContentBuilder2 value);

	INamedValue FindByRef(ResourceKey reference);

	/// <summary>
	/// Key and value lookups also have Try forms that return a bool and pass the match through an
	/// out parameter; the ResourceKey lookup has only the direct form.
	/// </summary>
	bool TryFindByKey(IFontProgram key, out INamedValue result);

	bool TryFindByValue(IContentBuilder2 value, out INamedValue result);
}
