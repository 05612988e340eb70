/*
 * A fluent query in which Select, Append and Clear each return an IFilterQuery, so calls chain.
 * Select and Append can optionally take named operands.
 */
using System.Collections.Generic;

internal interface IFilterQuery : IThemeHost
{
	IFilterQuery Select(string p0);

	IFilterQuery Select(string p0, Dictionary<string, OperandValue> p1);

	IFilterQuery Clear();

	IFilterQuery Append(string p0);

	IFilterQuery Append(string p0, Dictionary<string, OperandValue> p1);
}
