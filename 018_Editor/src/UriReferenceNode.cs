/*
 * Element node holding a Uri; the Uri constructor first chains to the empty one.
 */
using System;

internal sealed class UriReferenceNode : ElementNodeBase, IItemMarker
{
    private Uri uri;

    public UriReferenceNode()
    {
    }

    public UriReferenceNode(Uri uri) : this()
    {
        this.uri = uri;
    }
}
