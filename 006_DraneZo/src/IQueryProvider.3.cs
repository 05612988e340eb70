/*
 * Contract that gives a query expression and a selector from an object to strings.
 */
using System;
using System.Collections.Generic;

internal interface IQueryProvider
{
	QueryExpression GetQuery();

	Func<object, IEnumerable<string>> GetSelector();
}
