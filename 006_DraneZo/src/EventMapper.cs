/*
 * Exposes ChildElement objects to script as event-like objects. It registers four members built by
 * ejdp, nine read-only properties and four methods. Property getters pass simple values through
 * cxub, and they wrap target references with ValueConverter, returning null when a reference is
 * absent. The methods forward to czxu, czxv, czxw and czxx on the element. CreateEvent builds a
 * new ChildElement from script arguments.
 */
using System;

internal sealed class EventMapper : ElementBinding<ChildElement>
{
    // Constructors
    public EventMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods

    public override string MappedName()
    {
        return StringTable.zlf(-880884931);
    }

    protected override void RegisterMembers(AttributeRegistry<ChildElement>.Builder builder)
    {
        // The four entries take ejdp of 0, 1, 2 and 3 in registration order, each passed as a
        // double.
        builder.cxuj(StringTable.zlf(-880878522), this.ejdp(0d));
        builder.cxuj(StringTable.zlf(-880878509), this.ejdp(1d));
        builder.cxuj(StringTable.zlf(-880878535), this.ejdp(2d));
        builder.cxuj(StringTable.zlf(-880878583), this.ejdp(3d));
        // Bubbles is read through an inline lambda that does the same as GetBubbles.
        builder.cxuh(StringTable.zlf(-880878564), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>((ChildElement element) => { return this.cxub(element.Bubbles); }), null);
        builder.cxuh(StringTable.zlf(-880878358), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetCancelable), null);
        builder.cxuh(StringTable.zlf(-880878339), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetCurrentTarget), null);
        builder.cxuh(StringTable.zlf(-880878399), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetEventPhase), null);
        builder.cxuh(StringTable.zlf(-880878384), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetTarget), null);
        builder.cxuh(StringTable.zlf(-880878417), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetTimeStamp), null);
        builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetEventType), null);
        builder.cxuh(StringTable.zlf(-880878401), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetDefaultPrevented), null);
        builder.cxuh(StringTable.zlf(-880878460), MemberKind.ReadOnly, new Func<ChildElement, ScriptValue2>(GetIsTrusted), null);
        builder.cxug(StringTable.zlf(-880884789), new Action<ChildElement, ScriptValue2[]>(InitEvent));
        builder.cxug(StringTable.zlf(-880878444), new Action<ChildElement, ScriptValue2[]>(PreventDefault));
        // This entry calls czxw inline, the same call StopPropagation makes. The next entry goes
        // to czxx through StopImmediatePropagation.
        builder.cxug(StringTable.zlf(-880878213), new Action<ChildElement, ScriptValue2[]>((ChildElement element, ScriptValue2[] args) => { element.czxw(); return; }));
        builder.cxug(StringTable.zlf(-880878271), new Action<ChildElement, ScriptValue2[]>(StopImmediatePropagation));
    }

    private ScriptValue2 GetBubbles(ChildElement element)
    {
        return this.cxub(element.Bubbles);
    }

    private ScriptValue2 GetCancelable(ChildElement element)
    {
        return this.cxub(element.Cancelable);
    }

    /// <summary>
    /// CurrentTarget and Target both map a null reference to a script null instead of wrapping it.
    /// </summary>
    private ScriptValue2 GetCurrentTarget(ChildElement element)
    {
        ElementReference currentTarget = element.CurrentTarget;
        if (currentTarget == null)
            return null;
        return ValueConverter.dygb(currentTarget, this.ckio()).dyfz();
    }

    private ScriptValue2 GetEventPhase(ChildElement element)
    {
        return this.cxub(element.EventPhase);
    }

    private ScriptValue2 GetTarget(ChildElement element)
    {
        ElementReference target = element.Target;
        if (target == null)
            return null;
        return ValueConverter.dygb(target, this.ckio()).dyfz();
    }

    private ScriptValue2 GetTimeStamp(ChildElement element)
    {
        return this.cxub(element.TimeStamp);
    }

    private ScriptValue2 GetEventType(ChildElement element)
    {
        return this.cxub(element.Type);
    }

    private ScriptValue2 GetDefaultPrevented(ChildElement element)
    {
        return this.cxub(element.DefaultPrevented);
    }

    private ScriptValue2 GetIsTrusted(ChildElement element)
    {
        return this.cxub(element.IsTrusted);
    }

    protected override ScriptValue2 CreateEvent(ScriptValue2[] args)
    {
        ChildElement newEvent = null;
        int count = args.Length;
        // With no arguments, the event comes from the active document's dfut with a fixed table
        // string. Otherwise args[0] is cast to string for the ChildElement constructor, so a
        // non-string first argument throws InvalidCastException.
        if (count == 0)
            newEvent = this.ckio().ActiveDocument.dfut(StringTable.zlf(-880878290));
        else
            newEvent = new ChildElement((string)args[0].zoz());
        ElementReference reference = newEvent;
        // This is null only when dfut returned null, because the constructor path always yields an
        // object.
        if (reference == null)
            return null;
        return ValueConverter.dygb(reference, this.ckio()).dyfz();
    }

    private void InitEvent(ChildElement element, ScriptValue2[] args)
    {
        string type = (string)args[0].zoz();
        // InitEvent needs three arguments: the type by string cast, then bubbles and cancelable
        // converted with ChangeType. Numbers therefore work here, with 0 giving false and 1 giving
        // true.
        bool bubbles = (bool)Convert.ChangeType(args[1].zoz(), typeof(bool));
        bool cancelable = (bool)Convert.ChangeType(args[2].zoz(), typeof(bool));
        element.czxu(type, bubbles, cancelable);
    }

    private void PreventDefault(ChildElement element, ScriptValue2[] args)
    {
        element.czxv();
    }

    private void StopPropagation(ChildElement element, ScriptValue2[] args)
    {
        element.czxw();
    }

    private void StopImmediatePropagation(ChildElement element, ScriptValue2[] args)
    {
        element.czxx();
    }
}
