[System.Serializable]
internal sealed class ArrayBuildOp : ProviderRegistry4 {

    public override string GetKindName() => StringDecoder2.GetString(1580290562);

    public override bool Process(ExecutionContext a)
    {
        // A negative count means no opening mark was found, which reports an error instead of
        // building a table.
        int num = a.CountUntilKeyword();
        if (num < 0) {
            ProtocolMessage.SendError(a, new EmptyRecord());
        }
        else {
            // The items above the mark are taken as key and value pairs, so an odd count
            // reports an error instead of building a table.
            if (num % 2 != 0) {
                ProtocolMessage.SendError(a, new LabelProvider12());
                return true;
            }
            num /= 2;

            var table = new ConfigTable(num, a.GetAllocationMode());
            for (int i = 0; i < num; i++) {
                // The underflow error is reported but the loop does not stop, so the pops below
                // still run.
                if (a.GetCount() < 2) {
                    ProtocolMessage.SendError(a, new LabelProvider12());
                }
                // The value is above its key on the stack, so it is popped first.
                ProtocolMessage value = a.PopTyped();
                ProtocolMessage key = a.PopTyped();
                table.SetEntry(key, value);
            }
            // The mark is removed only after all pairs have been taken off.
            a.PopKeyword();
            a.Push(table);
        }
        return true;
    }
}
