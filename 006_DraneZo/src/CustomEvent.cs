/*
 * Provides a script-visible custom event that carries an arbitrary detail object. The private
 * constructor takes the detail from the init dictionary. `initCustomEvent` replaces the detail and
 * then re-runs the base event initialization.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("CustomEvent")]
[Scope(ElementKind.Class)]
internal sealed partial class CustomEvent : DomEvent
{
    private object detail;

    private CustomEvent(string eventName, CustomEventInit eventInit)
		: base(eventName, eventInit)
    {
        Detail = eventInit.czxj();
    }

    [Tag("detail")]
    public object Detail
    {
        get
        {
            return detail;
        }
        private set
        {
            detail = value;
        }
    }

    /// <summary>
    /// The detail is assigned before `InitEvent`, so the new value is in place by the time the base
    /// initialization runs.
    /// </summary>
    [Tag("initCustomEvent")]
    public void initCustomEvent(string eventName, bool bubbles, bool cancelable, object detail)
    {
        Detail = detail;
        InitEvent(eventName, bubbles, cancelable);
    }

    private sealed partial class CustomEventInit : DomEvent.EventInit
    {
        public void SetInitValue(object value)
        {
            base["detail"] = value;
        }
    }
}
