/*
 * Writes one EventItem as an Event element: the start tag, then six attributes in a fixed order,
 * then the empty or full close.
 */
using System;
using Aspose.Diagram;

internal sealed class EventItemWriter
{
    private EventItem eventItem;
    private XmlStreamWriter writer;

    internal EventItemWriter(EventItem item, XmlStreamWriter xmlWriter)
    {
        eventItem = item;
        writer = xmlWriter;
    }

    internal void WriteEvent()
    {
        writer.StartElement("Event");
        WriteAttributes();
        writer.EndEmptyOrFullElement();
    }

    private void WriteAttributes()
    {
        writer.WriteAttribute("ID", eventItem.ID);
        writer.WriteAttribute("Action", eventItem.Action);
        writer.WriteAttribute("EventCode", eventItem.EventCode);
        // Target and TargetArgs go through the non-empty variant; ID, Action, EventCode and
        // Enabled are always written.
        writer.WriteNonEmptyAttribute("Target", eventItem.Target);
        writer.WriteNonEmptyAttribute("TargetArgs", eventItem.TargetArgs);
        writer.WriteAttribute("Enabled", eventItem.Enabled);
    }
}
