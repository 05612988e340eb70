/*
 * Record built with value 1 whose ApplyTo pushes itself onto the state stack and leaves the item
 * collection untouched.
 */
using Aspose.Diagram.Saving;

internal sealed class RootRecord : RecordBase

{
    public RootRecord()
        : base(1)
    {
    }

    public override void ApplyTo(ItemCollection3 items, StateStack stack)
    {
        stack.Push(this);
    }
}
