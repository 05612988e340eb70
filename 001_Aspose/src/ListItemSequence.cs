/*
 * A list of CssDeclaration entries that adds no members of its own.
 */
using System.Collections.Generic;

internal sealed class ListItemSequence : System.Collections.Generic.List<CssDeclaration>
{
    public ListItemSequence()
    { }
}
