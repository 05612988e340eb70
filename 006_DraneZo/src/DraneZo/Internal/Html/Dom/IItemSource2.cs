/*
 * Returns the items as an IList of ObservableBase.
 */
using System.Collections.Generic;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IItemSource2
	{
		System.Collections.Generic.IList<ObservableBase> GetItems();
	}
}
