//Reads the child items of a named item collection.
internal sealed class ShapeSheetHandler : ProcessorBase
{
    //Temporarily holds the target collection.
    private NamedItemCollection7 collection;

    //Supports initialization by target collection and source reader.
    //
    //  The target collection.
    //  The source reader.
    public ShapeSheetHandler(NamedItemCollection7 collection, DisposableBase reader) : base(collection.GetOwner(), reader)
    {
        this.collection = collection;
    }

    //Reads all child nodes.
    protected override void OnEnd()
    {
        TokenReader token = new TokenReader();
        // The token starts with an empty name so that the first read loop compares against a known
        // value.
        token.ooh(string.Empty);

        while (ReaderHelper.dsr(token, GetOwner().wom()))
        {
            if (token.ooh() == StringTable.GetString2(-231446104))
            {
                ProcessInstance();
            }
        }
    }

    //Provides delegate handlers for all child node types.
    protected void RegisterHandler()
    {
        GetOptions().Register(StringTable.GetString2(-231446104), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446088)) });
    }

    //Reads a single child item and adds it to the collection.
    public void ProcessInstance()
    {
        bfr item = new bfr(GetOwner());
        new StyleSheetReader(item, GetSource()).Run();
        // The item is read in full before it is added, and the index returned by the collection is
        // then stored back on the item.
        item.pow(collection.AddItem(item));
    }
}
