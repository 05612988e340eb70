/*
 * Supplies a list of document elements together with their color-space kind.
 */
using System.Collections.Generic;

internal interface IItemSource
{
	IList<IDomElement> GetItems();

	ColorSpaceKind2 GetColorSpaceKind();
}
