using System;

/// <summary>
///     The to dele.
/// </summary>
internal sealed class EventHandlerWrapper : CssBaseObject, IEventListener
{
    /// <summary>
    ///     The dev method.
    /// </summary>
    private readonly ChangeEventHandler method;

    /// <summary>
    ///     Initializes a new instance of the <see cref="EventHandlerWrapper" /> class.
    /// </summary>
    /// <param name="method">
    ///     The method.
    /// </param>
    public EventHandlerWrapper(ChangeEventHandler method)
    {
        // Equality and the hash code both come from this delegate.
        this.method = method;
    }

    public void HandleEvent(ChangeEventArgs ev)
    {
        // ev.CurrentTarget is passed as the sender.
        this.method.Invoke(ev.CurrentTarget, ev);
    }

    public override int GetHashCode()
    {
        return this.method.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        return this.IsEqual(obj as EventHandlerWrapper);
    }

    private bool IsEqual(EventHandlerWrapper obj)
    {
        if (obj == null)
        {
            return false;
        }

        // The same wrapper is always equal to itself, without comparing delegates.
        if ((object)this == (object)obj)
        {
            return true;
        }

        // Two separate wrappers are equal when their delegates are equal. A new wrapper can
        // therefore find and match one added earlier.
        return object.Equals(this.method, obj.method);
    }

    public override Type GetInterfaceType()
    {
        return typeof(IEventListener);
    }
}
