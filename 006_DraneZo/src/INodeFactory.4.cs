/*
 * Builds objects from several source types. The three Create overloads for lwd, mey and sdb all
 * return hxn; other methods return a NodeBase2, an rru rule, an oby from a Pipeline, an aahr item
 * and a default yvn.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface INodeFactory
{
    hxn Create(lwd source);

    hxn Create(mey source);

    hxn Create(sdb source);

    NodeBase2 CreateNode(pwh source);

    rru CreateRule(ola source);

    oby Build(Pipeline pipeline);

    aahr CreateItem(abah source);

    yvn CreateDefault();
}
