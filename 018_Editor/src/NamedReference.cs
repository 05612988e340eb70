using System;

using Aspose;

internal sealed class NamedReference : ReferenceBase2
{
    internal NamedReference(ItemSource<NodeBase> source, string name)
        : base(source)
    {
        if (name == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(2080352734));
        }
        gna = name;
    }

    public override string ToString()
    {
        return StringTable.Lookup(2080352741);
    }
}
