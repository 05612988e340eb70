/*
 * Gives a read-only view over field descriptors. The view wraps the given list without copying it,
 * so later changes to that list still show.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class FieldReadOnlyList : ReadOnlyCollection<FieldDescriptorBase>
{
    public FieldReadOnlyList(IList<FieldDescriptorBase> list)
        : base(list)
    {
    }
}
