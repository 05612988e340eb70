/*
 * Disposable, stateful collection holding a list of page entries, a catalog node and settable page
 * options.
 */
using System;
using System.Collections.Generic;

internal interface IPageCollection2 : IChainEnumerator, IStateful, IDisposable
{
	List<PageEntry> GetItems2();

	void SetItems(List<PageEntry> items);

	CatalogNode GetCatalog();

	PageOptions GetOptions();

	void SetOptions(PageOptions options);
}
