/*
 * Exposes an HtmlDocument to a script engine by filling an attribute registry with events,
 * properties and one method. RegisterBindings runs against a registry builder: each of its 50
 * RegisterEvent calls pairs a script-facing name with a key for the listener name, and the
 * property and method getters return their results through ToScriptValue or Wrap. The event
 * callbacks and Wrap call GetEngine each time they run, so they use the engine and active document
 * current at call time, not at registration.
 */
using System;

internal sealed class HtmlDocumentBinder : ElementBinding<HtmlDocument> {
    public HtmlDocumentBinder(BindingContext context) : base(context) {
    }

    /// <summary>
    /// Both the name and the path are read from StringTable by fixed keys, so their text is only
    /// known at run time.
    /// </summary>
    public override string BindingName => StringTable.GetString(-880879525);

    public override string BindingPath => StringTable.GetString(-880884391);

    protected override void RegisterBindings(AttributeRegistry<HtmlDocument>.Builder builder) {
        // Each call uses two different keys. The first is resolved now into the event name scripts
        // use. The second is kept as an int and only resolved when a handler is attached or
        // removed.
        RegisterEvent(builder, StringTable.GetString(-880879572), -880878698);
        RegisterEvent(builder, StringTable.GetString(-880879558), -880877974);
        RegisterEvent(builder, StringTable.GetString(-880879607), -880880542);
        RegisterEvent(builder, StringTable.GetString(-880879610), -880880527);
        RegisterEvent(builder, StringTable.GetString(-880879594), -880880561);
        RegisterEvent(builder, StringTable.GetString(-880879361), -880880558);
        RegisterEvent(builder, StringTable.GetString(-880879412), -880880607);
        RegisterEvent(builder, StringTable.GetString(-880879398), -880880579);
        RegisterEvent(builder, StringTable.GetString(-880879444), -880880627);
        RegisterEvent(builder, StringTable.GetString(-880879425), -880880614);
        RegisterEvent(builder, StringTable.GetString(-880879484), -880880415);
        RegisterEvent(builder, StringTable.GetString(-880879468), -880880385);
        RegisterEvent(builder, StringTable.GetString(-880879262), -880884737);
        RegisterEvent(builder, StringTable.GetString(-880879248), -880877977);
        RegisterEvent(builder, StringTable.GetString(-880879282), -881235625);
        RegisterEvent(builder, StringTable.GetString(-880879268), -880880437);
        RegisterEvent(builder, StringTable.GetString(-880879316), -880880423);
        RegisterEvent(builder, StringTable.GetString(-880879300), -880880425);
        RegisterEvent(builder, StringTable.GetString(-880879345), -880880476);
        RegisterEvent(builder, StringTable.GetString(-880879331), -881080565);
        RegisterEvent(builder, StringTable.GetString(-880879128), -880880464);
        RegisterEvent(builder, StringTable.GetString(-880879107), -880880509);
        RegisterEvent(builder, StringTable.GetString(-880879166), -880880490);
        RegisterEvent(builder, StringTable.GetString(-880879148), -880880282);
        RegisterEvent(builder, StringTable.GetString(-880879194), -880880266);
        RegisterEvent(builder, StringTable.GetString(-880879221), -880880295);
        RegisterEvent(builder, StringTable.GetString(-880879204), -880880344);
        RegisterEvent(builder, StringTable.GetString(-880878994), -880880328);
        RegisterEvent(builder, StringTable.GetString(-880878991), -880880375);
        RegisterEvent(builder, StringTable.GetString(-880879037), -880880359);
        RegisterEvent(builder, StringTable.GetString(-880879021), -880880361);
        RegisterEvent(builder, StringTable.GetString(-880879068), -881098972);
        RegisterEvent(builder, StringTable.GetString(-880879054), -880880154);
        RegisterEvent(builder, StringTable.GetString(-880879103), -880880141);
        RegisterEvent(builder, StringTable.GetString(-880879087), -880880191);
        RegisterEvent(builder, StringTable.GetString(-880878880), -880880162);
        RegisterEvent(builder, StringTable.GetString(-880878859), -880880223);
        RegisterEvent(builder, StringTable.GetString(-880878909), -880880195);
        RegisterEvent(builder, StringTable.GetString(-880878896), -881096878);
        RegisterEvent(builder, StringTable.GetString(-880878943), -880880248);
        RegisterEvent(builder, StringTable.GetString(-880878914), -880880249);
        RegisterEvent(builder, StringTable.GetString(-880878962), -880880235);
        RegisterEvent(builder, StringTable.GetString(-880878945), -881077103);
        RegisterEvent(builder, StringTable.GetString(-880878742), -880880032);
        RegisterEvent(builder, StringTable.GetString(-880878726), -880880002);
        RegisterEvent(builder, StringTable.GetString(-880878773), -880880051);
        RegisterEvent(builder, StringTable.GetString(-880878757), -880880037);
        RegisterEvent(builder, StringTable.GetString(-880878804), -880880086);
        RegisterEvent(builder, StringTable.GetString(-880878787), -880880071);
        RegisterEvent(builder, StringTable.GetString(-880878848), -880880118);
        // Only Title and Body accept writes; the other eight properties pass MemberKind.ReadOnly
        // and a null setter. The Title setter converts the raw script value with
        // Convert.ChangeType, so a number such as 42 is stored as the string "42".
        builder.AddProperty(StringTable.GetString(-881155059), MemberKind.ReadWrite, c => ToScriptValue(c.Title), (c, v) => {
            c.Title = (string)Convert.ChangeType(v.GetRawValue(), typeof(string));
        });
        builder.AddProperty(StringTable.GetString(-880878832), MemberKind.ReadOnly, c => ToScriptValue(c.Referrer), null);
        builder.AddProperty(StringTable.GetString(-880878623), MemberKind.ReadOnly, c => ToScriptValue(c.Domain), null);
        // The setter casts the unwrapped object straight to BodyElement, so assigning an object of
        // any other type throws InvalidCastException.
        builder.AddProperty(StringTable.GetString(-881155077), MemberKind.ReadWrite, c => Wrap(c.Body), (c, v) => {
            c.Body = (BodyElement)v.GetObject();
        });
        builder.AddProperty(StringTable.GetString(-880878596), MemberKind.ReadOnly, c => Wrap(c.Images), null);
        builder.AddProperty(StringTable.GetString(-880878645), MemberKind.ReadOnly, c => Wrap(c.Applets), null);
        builder.AddProperty(StringTable.GetString(-880878631), MemberKind.ReadOnly, c => Wrap(c.Links), null);
        builder.AddProperty(StringTable.GetString(-880878635), MemberKind.ReadOnly, c => Wrap(c.Forms), null);
        builder.AddProperty(StringTable.GetString(-880878687), MemberKind.ReadOnly, c => Wrap(c.Anchors), null);
        // The as cast yields null when StyleSheets is not an ElementReference, and Wrap then
        // returns null to the script instead of throwing.
        builder.AddProperty(StringTable.GetString(-880878657), MemberKind.ReadOnly, c => Wrap((object)c.StyleSheets as ElementReference), null);
        // Expects an element as the first argument and a string as the second; arguments of other
        // types fail on the casts. As with StyleSheets, a Query result that is not an
        // ElementReference reaches the script as null.
        builder.AddMethod(StringTable.GetString(-880878719), (c, v) => {
            var element = (DomElement)v[0].GetObject();
            var text = (string)v[1].GetObject();
            return Wrap((object)c.Query(element, text) as ElementReference);
        });
    }

    /// <summary>
    /// Both closures capture eventKey and resolve it through StringTable on every add or remove,
    /// not once when the event is registered.
    /// </summary>
    private void RegisterEvent(AttributeRegistry<HtmlDocument>.Builder builder, string name, int eventKey) {
        builder.AddEvent(name, (d, h) => {
            // The implementation is taken from the engine's active document at the moment a script
            // attaches a handler. It builds the listener from the document, cast to ElementHandle,
            // and the script handler h.
            DocumentImplementation implementation = (DocumentImplementation)(object)GetEngine().ActiveDocument.Implementation;
            d.AddEventListener(StringTable.GetString(eventKey), implementation.CreateHandler((ElementHandle)d, h));
        }, (d, h) => {
            // Removal builds its listener the same way and uses the same eventKey, so add and
            // remove use the same listener name.
            DocumentImplementation implementation = (DocumentImplementation)(object)GetEngine().ActiveDocument.Implementation;
            d.RemoveEventListener(StringTable.GetString(eventKey), implementation.CreateHandler((ElementHandle)d, h));
        });
    }

    /// <summary>
    /// Turns a DOM reference into a script value for the current engine. A null reference maps to a
    /// null script value, so a missing member reads as null instead of failing.
    /// </summary>
    private ScriptValue2 Wrap(ElementReference reference) {
        if (reference == null) {
            return null;
        }
        return ValueConverter.Create(reference, GetEngine()).GetValue();
    }
}
