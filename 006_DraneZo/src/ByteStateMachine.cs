/// <summary>
/// Turns a byte into a completed token. Step does so only in the AwaitingByte state and then moves
/// to ByteEmitted, leaving other states unchanged, while HandleByte always emits.
/// </summary>
internal sealed class ByteStateMachine : Emitter
{
    protected override NodeKind13 Step(NodeKind13 state, byte value)
    {
        if (state != NodeKind13.AwaitingByte)
        {
            return state;
        }
        EmitByte(value);
        CompleteToken();
        return NodeKind13.ByteEmitted;
    }

    protected override NodeKind13 InitialState()
    {
        return NodeKind13.Start;
    }

    protected override void HandleByte(byte value)
    {
        EmitByte(value);
        CompleteToken();
    }
}
