/*
 * Builds a script-visible input event whose data and isComposing values are copied once from an
 * init dictionary when the event is created. FromInit supplies a fixed event type and hands off to
 * Create, which marks the init as trusted before constructing the event, so every event made
 * through these two methods reports as trusted. CompositionInit writes both values into its base
 * dictionary, and the constructor reads them back from there.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("InputEvent")]
[Scope(ElementKind.Window)]
internal sealed partial class CompositionInputEvent : UiEvent {
    private string data = null;
    private bool isComposing = false;
    private CompositionInputEvent(String type, CompositionInputEvent.CompositionInit init) : base(type, (IDictionary<String, Object>)init) {
        Data = init.GetData();
        IsComposing = init.GetIsComposing();
    }

    internal static DomEvent FromInit(CompositionInputEvent.CompositionInit init) {
        string type = StringDecoder2.GetString(1580592362);

        return Create(type, init);
    }

    internal static DomEvent Create(string type, CompositionInputEvent.CompositionInit init) {
        // This must happen before construction, because the base constructor receives this same
        // dictionary.
        init.SetIsTrusted(true);

        return new CompositionInputEvent(type, init);
    }

    [Tag("data")]
    public string Data {
        get {
            return data;
        }
        private set {
            data = value;
        }
    }

    [Tag("isComposing")]
    public Boolean IsComposing {
        get {
            return isComposing;
        }
        private set {
            isComposing = value;
        }
    }

    internal sealed partial class CompositionInit : UiEvent.EventInit {

        public void SetData(string data) {
            base[StringDecoder2.GetString(1580704294)] = data;
        }

        public void SetIsComposing(bool isComposing) {
            base[StringDecoder2.GetString(1580437547)] = isComposing;
        }
    }
}
