/// <summary>
/// Extends the base request handler with start and end indexes, a fixed label and a fixed capacity,
/// and stops requests early when a check fails. LoadState reads the base state before both indexes,
/// which the getters then return.
/// </summary>
internal sealed class StreamHandler : HandlerBase {
    private int startIndex;
    private int endIndex;

    public override void ProcessRequest(string name, ILabelInfo labelInfo, INameTable2 nameTable, IBinaryReader reader) {
        // A negative result reports a message that includes this handler's label and skips base
        // processing.
        if (cafx(70) < 0) {
            gjki(gjjx, gjkc().gjkq(), StringTable2.GetString2(-1499707931),
                GetLabel(), StringTable2.GetString2(-1500589327));
            return;
        }
        base.ProcessRequest(name, labelInfo, nameTable, reader);
    }

    public override void LoadState(IBinaryReader reader) {
        base.LoadState(reader);
        startIndex = reader.bxsa(208).__na7d929c83e567de61426dba2();
        endIndex = reader.bxsa(205).__na7d929c83e567de61426dba2();
    }

    public int GetStartIndex() {
        return startIndex;
    }

    public int GetEndIndex() {
        return endIndex;
    }

    public override string GetLabel() {
        return StringTable2.GetString2(-1499686835);
    }

    public override int GetCapacity() {
        // The capacity is always 64, whatever state was loaded.
        return 64;
    }
}
