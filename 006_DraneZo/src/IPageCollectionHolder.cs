/*
 * Page builder returning child builders, annotation pages, optionally for one page, and resource
 * holders.
 */
using System.Collections.Generic;

internal interface IPageCollectionHolder : IPageBuilder
{
	List<IPageBuilder> GetItems();

	List<IAnnotation> GetPages();

	List<IAnnotation> GetPages(vgo page);

	List<IResourceHolder2> GetAnnotations();
}
