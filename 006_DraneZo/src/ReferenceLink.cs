/*
 * Link that resolves its integer id against a table of targets. If the id is missing, the existing
 * target is kept, and a stored value that is not a LinkTarget makes the cast throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class ReferenceLink : LinkBase
{
    private readonly Int32 id;

    public ReferenceLink(Int32 id)
    {
        this.id = id;
    }

    internal override void Resolve(IDictionary table)
    {
        if (table.Contains(this.id))
        {
            this.target = (LinkTarget)table[this.id];
        }
    }
}
