/*
 * Supplies a list of stream objects and a ColorSpaceKind root value.
 */
using DraneZo;
using System.Collections.Generic;
using System.Collections;
internal interface IDataSource2
{
IList<IStreamObject> GetItems();
ColorSpaceKind GetRoot();
}
