/*
 * Contract that selects a list of dimension values from a source model.
 */
using System.Collections.Generic;

internal interface IChildSelector
{
    List<IDimensionValue> SelectChildren(SourceModel _pos);
}
