/*
 * Token of a given kind holding a public, mutable list of Descriptor items.
 */
using System.Collections.Generic;

internal sealed class TokenNode : TokenBase
{
    public List<Descriptor> Items = new List<Descriptor>();

    public TokenNode(short kind) : base(kind) { }
}
