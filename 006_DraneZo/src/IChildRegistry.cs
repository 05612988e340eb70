/*
 * Contract that adds children that have result sets and returns them as a list.
 */
using System.Collections.Generic;

internal interface IChildRegistry
{
	List<IHasResultSet> GetChildren();

	void AddChild(IHasResultSet child);
}
