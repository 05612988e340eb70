/// <summary>
/// Command with code 96 that needs no preparation. Process ends the current object, and its cast
/// throws unless the buffer is an IPdfWriter; Write emits the code.
/// </summary>
internal sealed class OperatorHandler : CommandBase3
{
    protected internal override void Prepare(AttributeNode2 node)
    {
    }

    public override void Process(IOutputBuffer buffer)
    {
        ((IPdfWriter)buffer).EndObject();
    }

    public override string Label
    {
        get
        {
            return CommandBase3.GetName(96);
        }
    }

    public override void Write(Emitter emitter)
    {
        emitter.Emit(96);
    }
}
