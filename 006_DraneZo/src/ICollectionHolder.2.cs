/*
 * A cloneable holder with an owner and a replaceable list of object comparers.
 */
using System.Collections.Generic;

internal interface ICollectionHolder
{
	object Clone();

	object GetOwner();

	IList<IObjectComparer> GetComparers();

	void SetComparers(IList<IObjectComparer> p0);
}
