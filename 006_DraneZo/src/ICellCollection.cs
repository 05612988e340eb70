/*
 * Enumerable collection of IStyleSheet items with a string indexer, exposed under the indexer name
 * Cells.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface ICellCollection : IChildList, IEnumerable<IStyleSheet>, System.Collections.IEnumerable, IDocumentInfo, IStyleSheet, IXmlNodeHandler
{
	[IndexerName("Cells")]
	IStyleSheet this[string name] { get; }
}
