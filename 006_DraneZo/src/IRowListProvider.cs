/*
 * Returns a list of qxx rows and adds single rows.
 */
using System.Collections.Generic;

internal interface IRowListProvider
{
	List<qxx> GetRows();

	void AddRow(qxx row);
}
