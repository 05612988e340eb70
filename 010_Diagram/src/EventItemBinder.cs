/*
 * Moves the six fields of an EventItem (ID, Action, EventCode, Target, TargetArgs, Enabled)
 * between it and storage. OnLoad reads each one from the sheet under a key, passing the field's
 * current value along. WriteHeader writes the same six fields to the list under the same keys.
 */
using System;
using Aspose.Diagram;

sealed class EventItemBinder : DocumentProcessorBase
{
    Aspose.Diagram.EventItem eventItem;
    /// <summary>
    /// The base is built from item.adrb() and the owner. The item is kept so that both passes work
    /// on the same object.
    /// </summary>
    public EventItemBinder(Aspose.Diagram.EventItem item, DisposableBase2 owner) : base(item.adrb(), owner)
    {
        eventItem = item;
    }
    protected override void OnLoad()
    {
        eventItem.ID = GetSheet().eyo(StringTable.GetString2(-231419230), eventItem.ID);
        eventItem.Action = GetSheet().eyo(StringTable.GetString2(-231418669), eventItem.Action);
        eventItem.EventCode = GetSheet().eyo(StringTable.GetString2(-231450948), eventItem.EventCode);
        eventItem.Target = GetSheet().eyo(StringTable.GetString2(-231450996), eventItem.Target);
        eventItem.TargetArgs = GetSheet().eyo(StringTable.GetString2(-231451007), eventItem.TargetArgs);
        eventItem.Enabled = GetSheet().eyo(StringTable.GetString2(-231450990), eventItem.Enabled);
    }
    protected override void WriteHeader()
    {
        GetList().snw(StringTable.GetString2(-231419230), eventItem.ID);
        GetList().snw(StringTable.GetString2(-231418669), eventItem.Action);
        GetList().snw(StringTable.GetString2(-231450948), eventItem.EventCode);
        GetList().snw(StringTable.GetString2(-231450996), eventItem.Target);
        // TargetArgs alone goes through snx with an extra null argument; the other five use snw.
        GetList().snx(StringTable.GetString2(-231451007), eventItem.TargetArgs, null);
        GetList().snw(StringTable.GetString2(-231450990), eventItem.Enabled);
    }
}
