/*
 * Enumerable, chained item-list contract with a getter and a setter for each of the left, top,
 * right and bottom ucx borders, plus a visibility check.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IBorderSet : IChainedList, IItemList5<IItemNode>, IEnumerable<IItemNode>, IEnumerable
{
	ucx GetLeftBorder();

	void SetLeftBorder(ucx border);

	ucx GetTopBorder();

	void SetTopBorder(ucx border);

	ucx GetRightBorder();

	void SetRightBorder(ucx border);

	ucx GetBottomBorder();

	void SetBottomBorder(ucx border);

	bool IsVisible();
}
