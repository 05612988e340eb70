/*
 * Exposes a ControlElement to a binding registry by registering fifty event-handler members, five
 * string properties and one read-only style object. Each event member is a name paired with an
 * event name, and its add and remove callbacks go through RegisterHandler to AddHandler and
 * RemoveHandler. Those two methods wrap the script handler through the active document's
 * implementation, which they look up each time they are called rather than once at registration.
 * The style getter returns null unless the element's Style is a DomNode.
 */
using System;

/// <summary>
/// Binding for ControlElement built on BindingBase; the constructor only hands the context to the
/// base class.
/// </summary>
internal sealed class RibbonCommandRegistrar : BindingBase<ControlElement>
{
    public RibbonCommandRegistrar(BindingContext context) : base(context) {}

    /// <summary>
    /// The command name and caption are StringTable entries looked up by fixed keys each time these
    /// methods are called.
    /// </summary>
    public override string CommandName() { return StringTable.xmu(1666247501); }
    public override string CommandCaption() { return StringTable.xmu(1666250703); }

    /// <summary>
    /// Each RegisterHandler call passes a member name first and the event name it maps to second,
    /// so swapping the two arguments would bind a member under the event's name.
    /// </summary>
    protected override void RegisterCommands(BindingRegistry<ControlElement>.Registrar registrar)
    {
        RegisterHandler(registrar, StringTable.xmu(1666248322), StringTable.xmu(1666247992));
        RegisterHandler(registrar, StringTable.xmu(1666248340), StringTable.xmu(1666246852));
        RegisterHandler(registrar, StringTable.xmu(1666248359), StringTable.xmu(1666245324));
        RegisterHandler(registrar, StringTable.xmu(1666248360), StringTable.xmu(1666245343));
        RegisterHandler(registrar, StringTable.xmu(1666248376), StringTable.xmu(1666245345));
        RegisterHandler(registrar, StringTable.xmu(1666248273), StringTable.xmu(1666245372));
        RegisterHandler(registrar, StringTable.xmu(1666248290), StringTable.xmu(1666245263));
        RegisterHandler(registrar, StringTable.xmu(1666248308), StringTable.xmu(1666245267));
        RegisterHandler(registrar, StringTable.xmu(1666248194), StringTable.xmu(1666245283));
        RegisterHandler(registrar, StringTable.xmu(1666248209), StringTable.xmu(1666245300));
        RegisterHandler(registrar, StringTable.xmu(1666248234), StringTable.xmu(1666245199));
        RegisterHandler(registrar, StringTable.xmu(1666248250), StringTable.xmu(1666245201));
        RegisterHandler(registrar, StringTable.xmu(1666248652), StringTable.xmu(1666250065));
        RegisterHandler(registrar, StringTable.xmu(1666248670), StringTable.xmu(1666246857));
        RegisterHandler(registrar, StringTable.xmu(1666248672), StringTable.xmu(1666670585));
        RegisterHandler(registrar, StringTable.xmu(1666248690), StringTable.xmu(1666245221));
        RegisterHandler(registrar, StringTable.xmu(1666248578), StringTable.xmu(1666245239));
        RegisterHandler(registrar, StringTable.xmu(1666248594), StringTable.xmu(1666245241));
        RegisterHandler(registrar, StringTable.xmu(1666248609), StringTable.xmu(1666245130));
        RegisterHandler(registrar, StringTable.xmu(1666248627), StringTable.xmu(1666576805));
        RegisterHandler(registrar, StringTable.xmu(1666248518), StringTable.xmu(1666245150));
        RegisterHandler(registrar, StringTable.xmu(1666248531), StringTable.xmu(1666245165));
        RegisterHandler(registrar, StringTable.xmu(1666248556), StringTable.xmu(1666245176));
        RegisterHandler(registrar, StringTable.xmu(1666248570), StringTable.xmu(1666245576));
        RegisterHandler(registrar, StringTable.xmu(1666248456), StringTable.xmu(1666245592));
        RegisterHandler(registrar, StringTable.xmu(1666248485), StringTable.xmu(1666245623));
        RegisterHandler(registrar, StringTable.xmu(1666248498), StringTable.xmu(1666245510));
        RegisterHandler(registrar, StringTable.xmu(1666247872), StringTable.xmu(1666245526));
        RegisterHandler(registrar, StringTable.xmu(1666247903), StringTable.xmu(1666245543));
        RegisterHandler(registrar, StringTable.xmu(1666247917), StringTable.xmu(1666245559));
        RegisterHandler(registrar, StringTable.xmu(1666247933), StringTable.xmu(1666245561));
        RegisterHandler(registrar, StringTable.xmu(1666247818), StringTable.xmu(1666533770));
        RegisterHandler(registrar, StringTable.xmu(1666247836), StringTable.xmu(1666245448));
        RegisterHandler(registrar, StringTable.xmu(1666247855), StringTable.xmu(1666245469));
        RegisterHandler(registrar, StringTable.xmu(1666247871), StringTable.xmu(1666245487));
        RegisterHandler(registrar, StringTable.xmu(1666247758), StringTable.xmu(1666245488));
        RegisterHandler(registrar, StringTable.xmu(1666247771), StringTable.xmu(1666245391));
        RegisterHandler(registrar, StringTable.xmu(1666247789), StringTable.xmu(1666245395));
        RegisterHandler(registrar, StringTable.xmu(1666247806), StringTable.xmu(1666560508));
        RegisterHandler(registrar, StringTable.xmu(1666247695), StringTable.xmu(1666245414));
        RegisterHandler(registrar, StringTable.xmu(1666247696), StringTable.xmu(1666245417));
        RegisterHandler(registrar, StringTable.xmu(1666247712), StringTable.xmu(1666245435));
        RegisterHandler(registrar, StringTable.xmu(1666247729), StringTable.xmu(1666572863));
        RegisterHandler(registrar, StringTable.xmu(1666248132), StringTable.xmu(1666244814));
        RegisterHandler(registrar, StringTable.xmu(1666248148), StringTable.xmu(1666244816));
        RegisterHandler(registrar, StringTable.xmu(1666248165), StringTable.xmu(1666244835));
        RegisterHandler(registrar, StringTable.xmu(1666248181), StringTable.xmu(1666244853));
        RegisterHandler(registrar, StringTable.xmu(1666248066), StringTable.xmu(1666244740));
        RegisterHandler(registrar, StringTable.xmu(1666248083), StringTable.xmu(1666244759));
        RegisterHandler(registrar, StringTable.xmu(1666248110), StringTable.xmu(1666244772));

        // Each getter passes the property through dvgx. Each setter converts value.aabt() with
        // Convert.ChangeType to string, which gives null for a null object and throws
        // InvalidCastException when the object does not implement IConvertible.
        registrar.dvhb(StringTable.xmu(1666489648), ValueKind.String, element => dvgx(element.Id), (element, value) => element.Id = (string)Convert.ChangeType(value.aabt(), typeof(string)));
        registrar.dvhb(StringTable.xmu(1666486947), ValueKind.String, element => dvgx(element.Title), (element, value) => element.Title = (string)Convert.ChangeType(value.aabt(), typeof(string)));
        registrar.dvhb(StringTable.xmu(1666483408), ValueKind.String, element => dvgx(element.Lang), (element, value) => element.Lang = (string)Convert.ChangeType(value.aabt(), typeof(string)));
        registrar.dvhb(StringTable.xmu(1666508394), ValueKind.String, element => dvgx(element.Dir), (element, value) => element.Dir = (string)Convert.ChangeType(value.aabt(), typeof(string)));
        registrar.dvhb(StringTable.xmu(1666250738), ValueKind.String, element => dvgx(element.ClassName), (element, value) => element.ClassName = (string)Convert.ChangeType(value.aabt(), typeof(string)));
        // The style member is given a null setter. The cast gives that null an explicit delegate
        // type, so the call has the same argument types as the string registrations above.
        registrar.dvhb(StringTable.xmu(1666505328), ValueKind.Object, element => GetStyle(element), (Action<ControlElement, ResultValue>)null);
    }

    /// <summary>
    /// Both lambdas capture this call's eventName, so each registration keeps its own event name
    /// rather than sharing a loop variable.
    /// </summary>
    private void RegisterHandler(BindingRegistry<ControlElement>.Registrar registrar, string name, string eventName)
    {
        registrar.dvhc(name, (element, value) => AddHandler(element, eventName, value), (element, value) => RemoveHandler(element, eventName, value));
    }

    /// <summary>
    /// The casts here throw InvalidCastException if the active document's Implementation is not a
    /// DocumentImplementation or the element is not a CommandTarget. The handler is wrapped by cjyg
    /// before efzw attaches it under eventName.
    /// </summary>
    private void AddHandler(ControlElement element, string eventName, ResultValue handler)
    {
        DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
        element.efzw(eventName, implementation.cjyg((CommandTarget)element, handler));
    }

    /// <summary>
    /// Removal does not reuse the wrapper built in AddHandler. It builds a new one from the same
    /// element and handler and passes it to efzx under the same event name.
    /// </summary>
    private void RemoveHandler(ControlElement element, string eventName, ResultValue handler)
    {
        DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
        element.efzx(eventName, implementation.cjyg((CommandTarget)element, handler));
    }

    private ResultValue GetStyle(ControlElement element)
    {
        // The `as` cast makes style null both when the element has no style and when its Style is
        // some other type. Either case returns null instead of throwing.
        DomNode style = element.Style as DomNode;
        if (style == null)
        {
            return null;
        }
        // The DomNode style is wrapped by NodeFactory.eizw together with the ashb() result, and
        // eizu on that wrapper supplies the ResultValue returned to the registry.
        return NodeFactory.eizw(style, ashb()).eizu();
    }
}
