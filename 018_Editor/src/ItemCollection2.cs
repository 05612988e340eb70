/*
 * A Collection of SourceState items with no added behaviour or checks.
 */
using System.Collections.ObjectModel;

internal sealed class ItemCollection2 : Collection<SourceState>
{
    public ItemCollection2() : base()
    {
    }
}
