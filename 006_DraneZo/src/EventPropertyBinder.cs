/*
 * Binds a ContentStyle object for scripts. BuildBindings registers numeric constants, read-only
 * properties and callable methods under names from the string table, and each entry forwards to a
 * getter or action on the ContentStyle instance. Getters turn plain values into binding values
 * with ToValue. Node-valued members are wrapped for the current script engine, and a missing node
 * maps to null. CreateEvent builds a new ContentStyle, either through the active document or from
 * a type string, and returns it wrapped in the same way.
 */
using System;

internal sealed class EventPropertyBinder : BindingBase<ContentStyle>
{
    public sealed override string BindingName()
    {
        return StringTable.GetString(-74627006);
    }

    protected sealed override void BuildBindings(BindingContext<ContentStyle>.PropertyBuilder builder)
    {
        // These are fixed numbers, so scripts read 0 to 3 without touching the target object.
        builder.AddConstant(StringTable.GetString(-74626263), ToNumber(0d));
        builder.AddConstant(StringTable.GetString(-74626268), ToNumber(1d));
        builder.AddConstant(StringTable.GetString(-74626226), ToNumber(2d));
        builder.AddConstant(StringTable.GetString(-74626178), ToNumber(3d));
        builder.AddProperty(StringTable.GetString(-74626205), ValueKind.ReadOnly, GetBubbles, null);
        builder.AddProperty(StringTable.GetString(-74626403), ValueKind.ReadOnly, GetCancelable, null);
        builder.AddProperty(StringTable.GetString(-74626430), ValueKind.ReadOnly, GetCurrentTarget, null);
        builder.AddProperty(StringTable.GetString(-74626378), ValueKind.ReadOnly, GetEventPhase, null);
        builder.AddProperty(StringTable.GetString(-74626393), ValueKind.ReadOnly, GetTarget, null);
        // The lambda only forwards to GetTimeStamp, so it behaves like the method-group entries
        // around it.
        builder.AddProperty(StringTable.GetString(-74626352), ValueKind.ReadOnly, (ContentStyle m) => GetTimeStamp(m), null);
        builder.AddProperty(StringTable.GetString(-74876735), ValueKind.ReadOnly, GetEventType, null);
        builder.AddProperty(StringTable.GetString(-74626368), ValueKind.ReadOnly, GetDefaultPrevented, null);
        builder.AddProperty(StringTable.GetString(-74626325), ValueKind.ReadOnly, GetIsTrusted, null);
        builder.AddMethod(StringTable.GetString(-74626116), InvokeInitEvent);
        // PreventDefault and StopPropagation are registered as inline lambdas that ignore their
        // argument array.
        builder.AddMethod(StringTable.GetString(-74626533), (ContentStyle s, BindingValue[] args) =>
        {
            s.PreventDefault();
        }
        );
        builder.AddMethod(StringTable.GetString(-74626548), (ContentStyle x, BindingValue[] args) =>
        {
            x.StopPropagation();
        }
        );
        builder.AddMethod(StringTable.GetString(-74626506), InvokeStopImmediatePropagation);
    }

    private BindingValue GetBubbles(ContentStyle target)
    {
        return ToValue(target.Bubbles);
    }

    private BindingValue GetCancelable(ContentStyle target)
    {
        return ToValue(target.Cancelable);
    }

    /// <summary>
    /// CurrentTarget and Target can be absent; null is returned as is rather than wrapped, so
    /// scripts see a null value.
    /// </summary>
    private BindingValue GetCurrentTarget(ContentStyle target)
    {
        DomNode2 node = target.CurrentTarget;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }

    private BindingValue GetEventPhase(ContentStyle target)
    {
        return ToValue(target.EventPhase);
    }

    private BindingValue GetTarget(ContentStyle target)
    {
        DomNode2 node = target.Target;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }

    private BindingValue GetTimeStamp(ContentStyle target)
    {
        return ToValue(target.TimeStamp);
    }

    private BindingValue GetEventType(ContentStyle target)
    {
        return ToValue(target.Type);
    }

    private BindingValue GetDefaultPrevented(ContentStyle target)
    {
        return ToValue(target.DefaultPrevented);
    }

    private BindingValue GetIsTrusted(ContentStyle target)
    {
        return ToValue(target.IsTrusted);
    }

    /// <summary>
    /// With no arguments, the script engine's active document creates the event from a fixed
    /// string-table type. Otherwise the first argument's raw value must be a string, or the cast
    /// throws InvalidCastException.
    /// </summary>
    protected sealed override BindingValue CreateEvent(BindingValue[] args)
    {
        ContentStyle createdEvent = null;
        int argCount = args.Length;
        if(argCount == 0)
        {
            createdEvent = GetScriptEngine().ActiveDocument.CreateEvent(StringTable.GetString(-74626479));
        }
        else
        {
            createdEvent = new ContentStyle((string)args[0].GetRawValue());
        }
        // The null check matters only on the document path, because a constructor call in C# never
        // yields null.
        DomNode2 node = createdEvent;
        if(node == null)
        {
            return null;
        }
        return ValueConverter.Wrap(node, GetScriptEngine()).ToBindingValue();
    }

    /// <summary>
    /// Reads exactly three arguments and throws IndexOutOfRangeException if there are fewer. The
    /// two flags go through Convert.ChangeType, so a script number 1 becomes true and 0 becomes
    /// false. The type must already be a string.
    /// </summary>
    private void InvokeInitEvent(ContentStyle target, BindingValue[] args) {
        string type = (string)args[0].GetRawValue();
        bool bubbles = (bool)Convert.ChangeType(args[1].GetRawValue(), typeof(bool));
        bool cancelable = (bool)Convert.ChangeType(args[2].GetRawValue(), typeof(bool));
        target.InitEvent(type, bubbles, cancelable);
    }

    private void InvokePreventDefault(ContentStyle target, BindingValue[] args) {
        target.PreventDefault();
    }

    private void InvokeStopPropagation(ContentStyle target, BindingValue[] args) {
        target.StopPropagation();
    }

    private void InvokeStopImmediatePropagation(ContentStyle target, BindingValue[] args) {
        target.StopImmediatePropagation();
    }
}
