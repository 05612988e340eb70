/*
 * Writes an event's EventMultiDrop value on top of what EventWriter2 writes. Execute runs the base
 * step first and then, only when the value is not default, brackets it between snv and snw calls
 * on abaq() and writes it under a string-table name in element mode.
 */
using Aspose.Diagram;

internal sealed class EventMultiDropHandler : EventWriter2
{
    private Aspose.Diagram.Event eventItem;
    internal EventMultiDropHandler(Aspose.Diagram.Event eventItem, DisposableBase2 parent)
        : base(eventItem, parent)
    {
        this.eventItem = eventItem;
    }

    public override void Write()
    {
        base.Write();
    }

    public override void Execute()
    {
        // When this check on abas() is true, neither the base work nor the multi-drop value is
        // written.
        if (!this.abas().__na9ad7503c5e09269c9b033da())
        {
            base.Execute();
            if (!this.eventItem.EventMultiDrop.IsDefault)
            {
                this.abaq().snv(this.abas().wom(), WriteMode.Element);
                this.ApplyEventMultiDropNamed(StringTable.GetString2(-231451343));
                this.abaq().snw();
            }
        }
    }

    public void ApplyEventMultiDrop()
    {
        this.fuq(this.eventItem.EventMultiDrop);
    }

    public void ApplyEventMultiDropNamed(string name)
    {
        this.fuq(name, this.eventItem.EventMultiDrop, WriteMode.Element);
    }
}
