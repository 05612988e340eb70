/*
 * Supplies a query expression and a function that maps an object to strings.
 */
using System;
using System.Collections.Generic;

internal interface IQueryProvider
{
  QueryExpression GetQuery();

  Func<object, IEnumerable<string>> GetSelector();
}
