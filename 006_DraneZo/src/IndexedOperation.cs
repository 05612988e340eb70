#pragma warning disable 1591

using System;

/// <summary>
/// Node that writes an operator followed by its integer index.
/// </summary>
internal sealed class IndexedOperation : Node2
{
    internal int Index;

    internal IndexedOperation(int arg1)
        : base(NodeKind4.LineJoin)
    {
        this.Index = arg1;
    }

    internal override void EmitOperand(DocumentPrinter arg1)
    {
        arg1.AppendPrefixed(StringTable5.Lookup(-843646904)).AppendInt(this.Index);
    }

    internal override Node2 Copy()
    {
        return new IndexedOperation(this.Index);
    }
}
