/// <summary>
/// Reads one token per message through the CharStringTokenReader that CreateMessage builds, sends
/// operators by name to the handler from GetHandler, pushes integer and real operands onto Buffer,
/// and ignores any other kind.
/// </summary>
internal sealed class ConfigItemHandler : MessageProcessorBase
{
    protected override void HandleMessage(IndexCursor cursor)
    {
        // The cast holds only for cursors built by CreateMessage below, so both overrides must
        // keep using the same reader type.
        CharStringTokenReader reader = (CharStringTokenReader)cursor;
        switch (reader.ReadKind())
        {
            default:
                return;
            case OperandKind.Operator:
                string name = reader.ReadOperatorName();
                if (name == null)
                {
                    // A token without an operator name is logged and dropped, so nothing is pushed
                    // or dispatched for it.
                    LogOnce(name);
                    return;
                }

                GetHandler().Handle(name, cursor);
                return;
            case OperandKind.Integer:
                Buffer.Push(reader.ReadNumber());
                return;
            case OperandKind.Real:
                Buffer.Push(reader.ReadReal());
                return;
        }
    }

    protected override IndexCursor CreateMessage(ByteSegment segment)
    {
        return new CharStringTokenReader(segment);
    }
}
