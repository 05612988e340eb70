/*
 * Supplies an IList of ItemProvider through GetList. Because the result is an IList, callers can
 * index it and, unless the implementation forbids it, change it.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Collections;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IListProvider
{
    System.Collections.Generic.IList<ItemProvider> GetList();
}
