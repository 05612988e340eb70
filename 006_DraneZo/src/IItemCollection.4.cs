/*
 * Extends IStyleSheetList into an enumerable of ICssStyleSheet. It adds Add and Remove for single
 * sheets, plus IsReadOnly, which callers can test before trying to change the collection.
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

internal interface IItemCollection : IStyleSheetList, System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    bool IsReadOnly();

    void Add(ICssStyleSheet styleSheet);

    void Remove(ICssStyleSheet styleSheet);
}
