/// <summary>
/// Collects chunk items into a ParentedCollection. OnEnd reads tokens from the source until dsr
/// reports no more and calls WriteChunk for each token equal to one string-table name.
/// RegisterHandler registers that same name with a single invoker bound to this instance.
/// WriteChunk builds a NodeContext2, runs ChunkTagReader over it, adds it to the collection and
/// stores the index that AddItem returns as the context's depth.
/// </summary>
internal sealed class ShapeTextHandler : ProcessorBase {

    private ParentedCollection collection;

    public ShapeTextHandler(ParentedCollection collection, DisposableBase parent) : base(collection.GetRootNode(), parent) {
        this.collection = collection;
    }

    protected override void OnEnd() {
        TokenReader reader = new TokenReader();
        reader.ooh(string.Empty);
        // Tokens that do not match the chunk name are passed over.
        while (source.dsr(reader, GetOwner().wom())) {
            if (reader.ooh() == StringTable.GetString2(-231450733)) {
                WriteChunk();
            }
        }
    }

    protected void RegisterHandler() {
        HandlerRegistry options = GetOptions();
        string name = StringTable.GetString2(-231450733);
        MethodInvoker[] invokers = new MethodInvoker[1];
        // The invoker targets this instance, so calls go to this handler and its collection.
        invokers[0] = new MethodInvoker(this, StringTable.GetString2(-231451011));
        options.Register(name, invokers);
    }

    public void WriteChunk() {
        NodeContext2 context = new NodeContext2(GetOwner());
        new ChunkTagReader(context, GetSource()).Run();
        // The reader runs before the item is added, so the collection receives an already filled
        // context. The depth is set only after AddItem returns.
        context.SetDepth(collection.AddItem(context));
    }
}
