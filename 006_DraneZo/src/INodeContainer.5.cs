/*
 * Disposable node container. Three Append overloads add a node, optionally deep or with a notify
 * flag, and each returns an INodeContainer. It also offers child enumeration, a root scope, owner
 * attachment and scope-keyed pairs.
 */
using System;
using Cui = System.Collections.Generic;

using DraneZo;
using DraneZo.Facades;

internal interface INodeContainer : INode2, IDisposable
{
    INodeContainer Append(INode node);

    INodeContainer Append(INode node, bool deep);

    INodeContainer Append(INode node, bool deep, bool notify);

    Cui::IEnumerable<INode2> GetChildren3();

    IGradientSource GetRootScope();

    void SetFlags(bool first, bool second);

    void Attach(IScopeOwner owner);

    Cui::IEnumerable<System.Tuple<IScopeKey, INode2>> GetPairs(IScopeKey key);
}
