/*
 * Exposes two separate typed lists, one of bsg and one of gfi. Each has a getter and a setter, and
 * the setter takes a whole List, so callers replace a list as a unit rather than item by item.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IContentStore
{
    System.Collections.Generic.List<bsg> GetFirstList();

    void SetFirstList(System.Collections.Generic.List<bsg> items);

    System.Collections.Generic.List<gfi> GetSecondList();

    void SetSecondList(System.Collections.Generic.List<gfi> items);
}
