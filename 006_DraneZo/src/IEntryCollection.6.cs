/*
 * A PDF dictionary node that can be enumerated as string-keyed PDF objects and can be copied or
 * snapshotted. It exposes its source map, owner object, two value views, metadata and settings.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IEntryCollection : IPdfMap, IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	IBookmarkItem GetEntryView();

	IPdfMap GetSourceCollection();

	IEntryCollection Copy();

	IEntryCollection Snapshot();

	IPdfObject GetOwnerObject();

	IDictionaryNode GetValues();

	IDictionaryNode GetValues2();

	IObjectList GetMetadata2();

	INumericValue GetSettings();
}
