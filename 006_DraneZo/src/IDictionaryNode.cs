/*
 * Dictionary-style node that enumerates string-to-INode3 pairs and adds attributes, metadata,
 * schema, handle, and two separate duplicating methods, Clone and Copy.
 */
using DraneZo;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


#pragma warning disable 1591

internal interface IDictionaryNode : INodeCollection, INode3, IElementContext, IEnumerable<KeyValuePair<string, INode3>>, IEnumerable
{
	INamedValue GetAttributes();
	IAttributeView GetMetadata();
	IDictionaryNode Clone();
	IDictionaryNode Copy();
	Schema GetSchema();
	IBox GetHandle();
}

#pragma warning restore 1591
