/*
 * Exposes its IResultSource items as a List and adds one at a time.
 */
using DraneZo;
using DraneZo.Forms;
using System.Collections.Generic;
internal interface IItemList2
{
List<IResultSource> GetItems();
void AddItem(IResultSource item);
}
