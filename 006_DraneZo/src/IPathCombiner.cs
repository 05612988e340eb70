/*
 * Combines two collections of the same kind, plus a string, into an xid: jqq arrays, uint arrays,
 * or uint-keyed dictionaries of jqq.
 */
using System;
using System.Collections.Generic;
interface IPathCombiner
{
    xid Combine(jqq[] p0, jqq[] p1, global::System.String p2);
    xid Combine(global::System.UInt32[] p0, global::System.UInt32[] p1, global::System.String p2);
    xid Combine(global::System.Collections.Generic.IDictionary<uint, jqq> p0, global::System.Collections.Generic.IDictionary<uint, jqq> p1, global::System.String p2);
}
