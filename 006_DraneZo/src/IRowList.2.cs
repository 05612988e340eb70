/*
 * Holds a list of qxx rows and adds rows one at a time.
 */
using System.Collections.Generic;

internal interface IRowList
{
	List<qxx> GetRows();

	void AddRow(qxx row);
}
