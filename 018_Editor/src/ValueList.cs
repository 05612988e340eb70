/*
 * A Collection of RenderState items with no added behaviour or validation.
 */
using System.Collections.ObjectModel;

internal sealed class ValueList : Collection<RenderState>
{
    public ValueList() : base()
    {
    }
}
