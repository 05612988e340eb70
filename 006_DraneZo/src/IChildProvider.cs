/*
 * Returns the ChildNode2 items of a given ParentNode as a List.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

internal interface IChildProvider
{
  System.Collections.Generic.List<ChildNode2> GetChildren(ParentNode p0);
}
