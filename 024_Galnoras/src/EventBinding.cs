/*
 * Mutable pairing of a Type with an event subscriber, read and replaced through explicit get and
 * set methods. The constructor goes through the setters, which store whatever they are given, null
 * included, and no equality override exists, so bindings compare by reference.
 */
using Galnoras.Web.UI;
using System;

internal sealed class EventBinding
{
    private Type objectType;
    private IEventSubscriber eventSubscriber;

    public EventBinding(Type objectType, IEventSubscriber eventSubscriber)
    {
        SetEventType(objectType);
        SetEventSubscriber(eventSubscriber);
    }

    public Type GetEventType()
    {
        return objectType;
    }

    public void SetEventType(Type value)
    {
        objectType = value;
    }

    public IEventSubscriber GetEventSubscriber()
    {
        return eventSubscriber;
    }

    public void SetEventSubscriber(IEventSubscriber value)
    {
        eventSubscriber = value;
    }
}
