/*
 * Getters for one page's parts and its index; annotations come back as a List.
 */
using System.Collections.Generic;

internal interface IContentContext
{
	pby GetPage();

	fgm GetResources();

	List<aapy> GetAnnotations();

	vfi GetContents();

	ukf GetOptions();

	int GetPageIndex();
}
