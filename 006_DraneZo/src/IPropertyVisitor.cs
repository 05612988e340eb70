/*
 * Visits property data under FilterOptions, given a source IDictionary and a target IDictionary.
 */
using System.Collections;

internal interface IPropertyVisitor
{
	void Visit(FilterOptions options, IDictionary source, IDictionary target);
}
