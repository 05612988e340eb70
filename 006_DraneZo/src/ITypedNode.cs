/*
 * A document node that reports a kind and a subkind as named values.
 */
using System.Runtime.CompilerServices;

internal interface ITypedNode : IDocumentNode2
{
    INamedValue GetKind();
    INamedValue GetSubKind();
}
