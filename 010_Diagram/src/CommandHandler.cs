/// <summary>
/// Processes named commands from a token stream into a RecordCollection. OnEnd reads tokens until
/// ReaderHelper.dsr returns false and calls Process for each token equal to one string-table name,
/// the same name that RegisterCommand maps to a MethodInvoker. Process fills a new RenderState by
/// running ElementReader2 over the source, then adds that state to the records and stores the
/// returned value as the state's depth.
/// </summary>
internal sealed class CommandHandler : ProcessorBase {
    private RecordCollection records;

    public CommandHandler(RecordCollection records, DisposableBase owner) : base(records.GetSchema(), owner) {
        this.records = records;
    }

    protected override void OnEnd() {
        TokenReader reader = new TokenReader();
        reader.ooh(string.Empty);
        while (ReaderHelper.dsr(reader, this.GetOwner().wom())) {
            if (reader.ooh() == StringTable.GetString2(-231467974)) {
                this.Process();
            }
        }
    }

    protected void RegisterCommand() {
        this.GetOptions().Register(StringTable.GetString2(-231467974), new MethodInvoker[] {
            new MethodInvoker(this, StringTable.GetString2(-231467981))
        });
    }

    public void Process() {
        RenderState state = new RenderState(this.GetOwner());
        new ElementReader2(state, this.GetSource()).Run();
        state.SetDepth(this.records.AddRecord(state));
    }
}
