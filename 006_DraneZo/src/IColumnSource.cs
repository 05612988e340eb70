/*
 * Supplies a list of ElementListener objects, one for each column.
 */
using System.Collections.Generic;

internal interface IColumnSource

{

	public abstract IList<ElementListener> GetColumns();
}
