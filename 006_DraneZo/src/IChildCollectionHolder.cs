/*
 * Exposes a list of child style contexts and a ColorSpaceKind2 value from one holder.
 */
using System.Collections.Generic;

internal interface IChildCollectionHolder
{
	IList<IStyleContext2> GetChildren();

	ColorSpaceKind2 GetPageTree();
}
