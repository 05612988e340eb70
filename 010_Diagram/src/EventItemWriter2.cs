/// <summary>
/// Fills an event item from attributes of the processor's source. OnProcess reads six attributes in
/// turn. Each call passes the attribute name together with the field's current value, and the
/// returned value is stored back into the same field.
/// </summary>
internal sealed class EventItemWriter2 : ProcessorBase {
    private Aspose.Diagram.EventItem eventItem;

    public EventItemWriter2(Aspose.Diagram.EventItem item, DisposableBase owner) : base(item.GetOwner(), owner) {
        eventItem = item;
    }

    protected override void OnProcess() {
        eventItem.ID = GetSource().ReadAttribute(StringTable.GetString2(-231419230), eventItem.ID);
        eventItem.Action = GetSource().ReadAttribute(StringTable.GetString2(-231418669), eventItem.Action);
        eventItem.EventCode = GetSource().ReadAttribute(StringTable.GetString2(-231450948), eventItem.EventCode);
        eventItem.Target = GetSource().ReadAttribute(StringTable.GetString2(-231450996), eventItem.Target);
        eventItem.TargetArgs = GetSource().ReadAttribute(StringTable.GetString2(-231451007), eventItem.TargetArgs);
        eventItem.Enabled = GetSource().ReadAttribute(StringTable.GetString2(-231450990), eventItem.Enabled);
    }
}
