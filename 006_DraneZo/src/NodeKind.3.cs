/*
 * Names four node kinds: alias, mapping, scalar and sequence. By declaration order they take the
 * values 0 to 3.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal enum NodeKind
{
    Alias,

    Mapping,

    Scalar,

    Sequence
}
