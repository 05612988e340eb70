/*
 * Script-visible read-only list of files that can be enumerated and indexed by position; script
 * sees the indexer as item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("FileList")]
[InterfaceVersion(VersionKind.Version3)]
internal interface IFileList : IEnumerable<IFileInfo>, IEnumerable
{
	[IndexerName("Item")]
	[JsName("item")]
	IFileInfo this[int index]
	{
		get;
	}
}
