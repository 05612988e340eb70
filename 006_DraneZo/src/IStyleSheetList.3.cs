/*
 * Script-visible, enumerable list of CSS style sheets with a length property and an integer
 * indexer, exposed to script as length and item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("StyleSheetList")]
[ComType(ExposureLevel.All)]
internal interface IStyleSheetList : IEnumerable<ICssStyleSheet>, IEnumerable
{
	[DomName("length")]
	int Length { get; }

	[IndexerName("Item")]
	[DomName("item")]
	ICssStyleSheet this[int index] { get; }
}
