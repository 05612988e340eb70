/*
 * Processor that watches its owner's token reader. For each token named by one string-table key,
 * it builds a node, runs ProxyFormulaRow over it and adds it to the item collection.
 */
using System;

internal sealed class DispatchHandler
    : ProcessorBase
{
    private ItemCollection7 items;

    public DispatchHandler(ItemCollection7 collection, DisposableBase owner)
    : base(collection.GetView(),owner)
    {
        this.items=collection;
    }

    /// <summary>
    /// Loops until ReadNext returns false and exports once per matching token, so repeated matches
    /// add repeated items; the reader starts with an empty name.
    /// </summary>
    protected override void OnEnd()
    {
        TokenReader reader=new TokenReader();
        reader.SetName(string.Empty);
        while(ReaderHelper.ReadNext(reader,this.GetOwner().GetReader()))
        {
            if(reader.GetName() == StringTable.GetString2(-231446180))
            {
                this.ExportChanges();
            }
        }
    }

    protected void RegisterHandler()
    {
        HandlerRegistry registry=this.GetOptions();
        String key=StringTable.GetString2(-231446180);
        MethodInvoker[] invokers=new MethodInvoker[1];
        // Maps the same key that OnEnd matches to a single invoker bound to this handler.
        invokers[0]=new MethodInvoker(this,StringTable.GetString2(-231446228));
        registry.Register(key,invokers);
    }

    public void ExportChanges()
    {
        PositionedNode node=new PositionedNode(this.GetOwner());
        new ProxyFormulaRow(node,this.GetSource()).Run();
        node.Top(this.items.AddItem(node));
    }
}
