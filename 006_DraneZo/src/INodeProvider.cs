/*
 * Declares one accessor, GetNode, which takes no arguments and returns a bel value.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface INodeProvider
{
    bel GetNode();
}
