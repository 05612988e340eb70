/*
 * Contract that gathers a list of IMeasurable items for a given esq format.
 */
using System.Collections.Generic;

internal interface IPageCollector
{
	List<IMeasurable> CollectPages(esq format);
}
