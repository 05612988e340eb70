/*
 * Splits a list of dimension values into aakb groups, given a scalar value.
 */
using System.Collections.Generic;

internal interface IGroupSplitter
{
	List<aakb> Split(List<IDimensionValue> actions, IScalarValue annot);
}
