/*
 * Supplies column definitions as an IList that callers can index.
 */
using System.Collections.Generic;

internal interface IColumnSource
{
    IList<ColumnDefinition> GetColumns();
}
