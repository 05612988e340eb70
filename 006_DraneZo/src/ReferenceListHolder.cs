/*
 * Node holding four lists of child nodes, set and read through accessors that store and return the
 * list references directly. Serialize writes a fixed prefix and then each list under its own
 * label, in the order inputs, outputs, extras, overflow.
 */
using System.Collections.Generic;

internal sealed class ReferenceListHolder : Node2
{
    private List<Node2> inputs;
    private List<Node2> outputs;
    private List<Node2> extras;
    private List<Node2> overflow;

    internal List<Node2> GetInputs()
    {
        return inputs;
    }

    internal void SetInputs(List<Node2> value)
    {
        inputs = value;
    }

    internal List<Node2> GetOutputs()
    {
        return outputs;
    }

    internal void SetOutputs(List<Node2> value)
    {
        outputs = value;
    }

    internal List<Node2> GetExtras()
    {
        return extras;
    }

    internal void SetExtras(List<Node2> value)
    {
        extras = value;
    }

    internal List<Node2> GetOverflow()
    {
        return overflow;
    }

    internal void SetOverflow(List<Node2> value)
    {
        overflow = value;
    }

    internal override void Serialize(DocumentPrinter printer)
    {
        printer.AppendPrefixed(StringTable5.Lookup(-843649434));
        // A list may still be null if its setter was never called, and it is passed to WriteTree
        // as it is.
        printer.WriteTree(inputs, StringTable5.Lookup(-844728932));
        printer.WriteTree(outputs, StringTable5.Lookup(-844883867));
        printer.WriteTree(extras, StringTable5.Lookup(-844883875));
        printer.WriteTree(overflow, StringTable5.Lookup(-844883802));
    }

    /// <summary>
    /// Only the references are dropped; the nodes inside the lists are not disposed here.
    /// </summary>
    public override void Dispose()
    {
        inputs = null;
        outputs = null;
        extras = null;
        overflow = null;
    }
}
