/*
 * Registers window-level functions on a FunctionBinding.Builder2 and names scopes on a
 * ScopeNode2.ScopeBuilder. Each Bind method chains WithName, an optional WithOption for the return
 * column, and one AddRule per argument in parameter order. It then passes WithHandler a delegate
 * whose first type argument is the WindowElement receiver, followed by those arguments and, for a
 * Func, the return type. That delegate forwards to a WindowElement member such as setInterval,
 * Alert, Confirm, Prompt, DispatchEvent, SetTimeout or Resolve, and is kept in a field and built
 * only while the field is null, so repeated binding reuses one instance. The ConfigureOption
 * methods only give a scope its name.
 */
using System;

internal sealed partial class DomBindings : IEntryAcceptor {

private sealed partial class BindingHandlers {

/// <summary>
/// Binds the two-argument form, a callback object and an int delay, returning the int that
/// window.setInterval produces. BindObject registers the same name id with only the callback rule,
/// so the two registrations differ only in the delay rule.
/// </summary>
internal void BindIndexedObject(FunctionBinding.Builder2 binding)
{
    // The AddRule calls follow the handler's parameter order after the window, object then int.
    // The same two rule ids also open the rule list in BindObjectArrayFunc.
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440467)).WithOption(MessageSchema.IntColumn).AddRule(StringDecoder2.GetString(1580440570), MessageSchema.ObjectColumn, false).AddRule(StringDecoder2.GetString(1580440456), MessageSchema.IntColumn, false);

    // The cached delegate is read first. When the field is null, a delegate is built and stored,
    // so later calls pass WithHandler the same delegate object instead of a new one each time.
    Func<WindowElement, object, int, int> handler = bsue;
    if (handler == null)
    {
        // Binding the method group to Instance rather than this makes the delegate target that
        // object, whichever handler instance runs this method.
        handler = new Func<WindowElement, object, int, int>(Instance.ReadIndexedObject);
        bsue = handler;
    }
    // WithHandler's type arguments repeat the delegate's own: receiver first, then the arguments
    // in rule order, then the return type.
    builder.WithHandler<WindowElement, object, int, int>(handler);
}

/// <summary>
/// Passes callback and delay to window.setInterval unchanged and returns its int result, with no
/// check here on a null callback or a negative delay.
/// </summary>
internal int ReadIndexedObject(WindowElement window, object callback, int delay)
{
    return window.setInterval(callback, delay);
}

/// <summary>
/// One-rule registration under the name id that BindIndexedObject also uses. The bound handler
/// calls setInterval without a delay.
/// </summary>
internal void BindObject(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440467)).WithOption(MessageSchema.IntColumn).AddRule(StringDecoder2.GetString(1580440570), MessageSchema.ObjectColumn, false);

    Func<WindowElement, object, int> handler = bsug;
    if (handler == null)
    {
        handler = new Func<WindowElement, object, int>(Instance.ReadObject);
        bsug = handler;
    }
    builder.WithHandler<WindowElement, object, int>(handler);
}

/// <summary>
/// Calls window.setInterval with only the callback and returns its int result.
/// </summary>
internal int ReadObject(WindowElement window, object callback)
{
    return window.setInterval(callback);
}

/// <summary>
/// Binds a void function, so no WithOption is chained, matching an Action handler with no return
/// value. Its rule name id is shared by BindStringAction, BindStringPredicate, the first rule of
/// BindStringConcat, and ConfigureOption43.
/// </summary>
internal void BindObjectAction(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440509)).AddRule(StringDecoder2.GetString(1580488351), MessageSchema.ObjectColumn, false);

    Action<WindowElement, object> handler = bsui;
    if (handler == null)
    {
        handler = new Action<WindowElement, object>(Instance.WriteObject);
        bsui = handler;
    }
    builder.WithHandler<WindowElement, object>(handler);
}

/// <summary>
/// Hands message to window.Alert as an object. WriteString does the same with a string, so the two
/// bindings differ in their name id and in the rule column they declare.
/// </summary>
internal void WriteObject(WindowElement window, object message)
{
    window.Alert(message);
}

/// <summary>
/// Same shape as BindObjectAction, but under a different name id and with a StringColumn rule, so
/// the argument reaches the handler typed as string.
/// </summary>
internal void BindStringAction(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440143)).AddRule(StringDecoder2.GetString(1580488351), MessageSchema.StringColumn, false);

    Action<WindowElement, string> handler = bsuk;
    if (handler == null)
    {
        handler = new Action<WindowElement, string>(Instance.WriteString);
        bsuk = handler;
    }
    builder.WithHandler<WindowElement, string>(handler);
}

internal void WriteString(WindowElement window, string message)
{
    window.Alert(message);
}

/// <summary>
/// Returns bool: WithOption takes gxty, the same value BindRequestPredicate uses for its bool
/// result and the entry-flag bindings use for their bool argument.
/// </summary>
internal void BindStringPredicate(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440131)).WithOption(MessageSchema.gxty).AddRule(StringDecoder2.GetString(1580488351), MessageSchema.StringColumn, false);

    Func<WindowElement, string, bool> handler = bsum;
    if (handler == null)
    {
        handler = new Func<WindowElement, string, bool>((WindowElement window, string message) => window.Confirm(message));
        bsum = handler;
    }
    builder.WithHandler<WindowElement, string, bool>(handler);
}

/// <summary>
/// Binds two strings to a string result. The handler passes them to window.Prompt as message and
/// defaultValue and returns what Prompt returns.
/// </summary>
internal void BindStringConcat(FunctionBinding.Builder2 binding)
{
    // Rules list message first and then defaultValue, matching the order of ConcatStrings'
    // parameters after the window.
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440145)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580488351), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580708682), MessageSchema.StringColumn, false);

    Func<WindowElement, string, string, string> handler = StringConcatFunc;
    if (handler == null)
    {
        handler = new Func<WindowElement, string, string, string>(Instance.ConcatStrings);
        StringConcatFunc = handler;
    }
    builder.WithHandler<WindowElement, string, string, string>(handler);
}

internal string ConcatStrings(WindowElement window, string message, string defaultValue)
{
    return window.Prompt(message, defaultValue);
}

/// <summary>
/// Binds one string argument to a string result through a lambda that calls window.Btoa.
/// </summary>
internal void BindStringFunc(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440164)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false);

    Func<WindowElement, string, string> handler = StringFunc;
    if (handler == null)
    {
        handler = new Func<WindowElement, string, string>((WindowElement window, string data) => window.Btoa(data));
        StringFunc = handler;
    }
    builder.WithHandler<WindowElement, string, string>(handler);
}

/// <summary>
/// Returns window.Atob applied to data, with data passed through unchanged.
/// </summary>
internal string TransformString(WindowElement window, string data)
{
    return window.Atob(data);
}

/// <summary>
/// The return column is SchemaSlot058, the value paired here with a MediaQuery result. The single
/// string rule carries the query handed to __nb22695d6333e2cbaf0735b2f.
/// </summary>
internal void BindStringResponse(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440178)).WithOption(MessageSchema.SchemaSlot058).AddRule(StringDecoder2.GetString(1580440093), MessageSchema.StringColumn, false);

    Func<WindowElement, string, MediaQuery> handler = StringResponseFunc;
    if (handler == null)
    {
        handler = new Func<WindowElement, string, MediaQuery>((WindowElement window, string query) => window.__nb22695d6333e2cbaf0735b2f(query));
        StringResponseFunc = handler;
    }
    builder.WithHandler<WindowElement, string, MediaQuery>(handler);
}

/// <summary>
/// Two-rule form: a string type and an IEventListener, forwarded to the two-argument window.entk.
/// BindEntrySetFlag registers the same name id with a third, bool rule and the three-argument entk.
/// </summary>
internal void BindEntrySet(FunctionBinding.Builder2 binding)
{
    // SchemaSlot033 is the rule column paired with the IEventListener parameter here and in the
    // two bindings that follow.
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580435726)).AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false);

    Action<WindowElement, string, IEventListener> handler = EntrySetAction;
    if (handler == null)
    {
        handler = new Action<WindowElement, string, IEventListener>((WindowElement window, string type, IEventListener listener) => window.entk(type, listener));
        EntrySetAction = handler;
    }
    builder.WithHandler<WindowElement, string, IEventListener>(handler);
}

internal void BindEntrySetFlag(FunctionBinding.Builder2 binding)
{
    // gxty here describes the bool flag argument; elsewhere in this class the same value serves as
    // the return column of bool functions.
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580435726)).AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false).AddRule(StringDecoder2.GetString(1580435748), MessageSchema.gxty, false);

    Action<WindowElement, string, IEventListener, bool> handler = bsuy;
    if (handler == null)
    {
        handler = new Action<WindowElement, string, IEventListener, bool>(Instance.SetEntryFlag);
        bsuy = handler;
    }
    builder.WithHandler<WindowElement, string, IEventListener, bool>(handler);
}

/// <summary>
/// Passes type, listener and flag unchanged to the three-argument entk.
/// </summary>
internal void SetEntryFlag(WindowElement window, string type, IEventListener listener, bool flag)
{
    window.entk(type, listener, flag);
}

/// <summary>
/// Has the same rules as BindEntrySetFlag under its own name id, and the handler calls entl with
/// the same three arguments.
/// </summary>
internal void BindEntryRemoveFlag(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580435767)).AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false).AddRule(StringDecoder2.GetString(1580435748), MessageSchema.gxty, false);

    Action<WindowElement, string, IEventListener, bool> handler = EntryRemoveFlagAction;
    if (handler == null)
    {
        handler = new Action<WindowElement, string, IEventListener, bool>(Instance.RemoveEntryFlag);
        EntryRemoveFlagAction = handler;
    }
    builder.WithHandler<WindowElement, string, IEventListener, bool>(handler);
}

internal void RemoveEntryFlag(WindowElement window, string type, IEventListener listener, bool flag)
{
    window.entl(type, listener, flag);
}

/// <summary>
/// Binds one DomEvent argument, declared with rule column SchemaSlot032, to a bool result taken
/// from window.DispatchEvent.
/// </summary>
internal void BindRequestPredicate(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580435929)).WithOption(MessageSchema.gxty).AddRule(StringDecoder2.GetString(1580435941), MessageSchema.SchemaSlot032, false);

    Func<WindowElement, DomEvent, bool> handler = bsve;
    if (handler == null)
    {
        handler = new Func<WindowElement, DomEvent, bool>(Instance.CheckRequest);
        bsve = handler;
    }
    builder.WithHandler<WindowElement, DomEvent, bool>(handler);
}

/// <summary>
/// Returns whatever window.DispatchEvent reports for domEvent.
/// </summary>
internal bool CheckRequest(WindowElement window, DomEvent domEvent)
{
    return window.DispatchEvent(domEvent);
}

/// <summary>
/// Binds callback, delay and a trailing object[] of extra arguments, returning an int from
/// window.SetTimeout. The third AddRule argument is true only on this object[] rule; every other
/// rule in this class passes false.
/// </summary>
internal void BindObjectArrayFunc(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440555)).WithOption(MessageSchema.IntColumn).AddRule(StringDecoder2.GetString(1580440570), MessageSchema.ObjectColumn, false).AddRule(StringDecoder2.GetString(1580440456), MessageSchema.IntColumn, false).AddRule(StringDecoder2.GetString(1580440478), MessageSchema.ObjectArrayColumn, true);

    Func<WindowElement, object, int, object[], int> handler = ObjectArrayFunc;
    if (handler == null)
    {
        handler = new Func<WindowElement, object, int, object[], int>(Instance.ReadObjectArray);
        ObjectArrayFunc = handler;
    }
    builder.WithHandler<WindowElement, object, int, object[], int>(handler);
}

/// <summary>
/// Forwards callback, delay and the arguments array to window.SetTimeout and returns its int
/// result.
/// </summary>
internal int ReadObjectArray(WindowElement window, object callback, int delay, object[] arguments)
{
    return window.SetTimeout(callback, delay, arguments);
}

/// <summary>
/// Binds one int rule to an Action that calls window.ClearTimeout. BindIntIndexAction reuses the
/// same rule name id for its ClearInterval binding.
/// </summary>
internal void BindIntAction(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440081)).AddRule(StringDecoder2.GetString(1580440098), MessageSchema.IntColumn, false);

    Action<WindowElement, int> handler = bsvi;
    if (handler == null)
    {
        handler = new Action<WindowElement, int>((WindowElement window, int id) => window.ClearTimeout(id));
        bsvi = handler;
    }
    builder.WithHandler<WindowElement, int>(handler);
}

/// <summary>
/// Does the same three-value forwarding as ReadObjectArray, but to window.SetInterval.
/// </summary>
internal int ReadIndexedArray(WindowElement window, object callback, int delay, object[] arguments)
{
    return window.SetInterval(callback, delay, arguments);
}

internal void BindIntIndexAction(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440113)).AddRule(StringDecoder2.GetString(1580440098), MessageSchema.IntColumn, false);

    Action<WindowElement, int> handler = IntIndexAction;
    if (handler == null)
    {
        handler = new Action<WindowElement, int>(Instance.SetIndex);
        IntIndexAction = handler;
    }
    builder.WithHandler<WindowElement, int>(handler);
}

/// <summary>
/// Passes id to window.ClearInterval and returns nothing.
/// </summary>
internal void SetIndex(WindowElement window, int id)
{
    window.ClearInterval(id);
}

/// <summary>
/// One-argument counterpart of LookupWithKey: calls window.Resolve with only the element.
/// </summary>
internal ICssStyleDeclaration ResolveKey(WindowElement window, Element6 element)
{
    return window.Resolve(element);
}

/// <summary>
/// Binds an Element6 argument (SchemaSlot028) and a string, returning an ICssStyleDeclaration,
/// declared as SchemaSlot012, from the two-argument window.Resolve.
/// </summary>
internal void BindLookup(FunctionBinding.Builder2 binding)
{
    FunctionBinding.Builder2 builder = binding.WithName(StringDecoder2.GetString(1580440285)).WithOption(MessageSchema.SchemaSlot012).AddRule(StringDecoder2.GetString(1580596839), MessageSchema.SchemaSlot028, false).AddRule(StringDecoder2.GetString(1580440298), MessageSchema.StringColumn, false);

    Func<WindowElement, Element6, string, ICssStyleDeclaration> handler = LookupFunc;
    if (handler == null)
    {
        handler = new Func<WindowElement, Element6, string, ICssStyleDeclaration>(Instance.LookupWithKey);
        LookupFunc = handler;
    }
    builder.WithHandler<WindowElement, Element6, string, ICssStyleDeclaration>(handler);
}

/// <summary>
/// Passes pseudoElement through unchanged, so whatever string the handler receives, including null,
/// reaches window.Resolve as is.
/// </summary>
internal ICssStyleDeclaration LookupWithKey(WindowElement window, Element6 element, string pseudoElement)
{
    return window.Resolve(element, pseudoElement);
}

/// <summary>
/// Each ConfigureOption method sets only the scope's name from a StringDecoder2 id and changes
/// nothing else on the builder. The methods differ only in that id.
/// </summary>
internal void ConfigureOption01(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435372));
}

internal void ConfigureOption02(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435381));
}

internal void ConfigureOption03(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435038));
}

internal void ConfigureOption04(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435045));
}

internal void ConfigureOption05(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435064));
}

internal void ConfigureOption06(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580434956));
}

internal void ConfigureOption07(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580434972));
}

internal void ConfigureOption08(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580434989));
}

internal void ConfigureOption09(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435000));
}

internal void ConfigureOption10(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435150));
}

internal void ConfigureOption11(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580488331));
}

internal void ConfigureOption12(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435138));
}

internal void ConfigureOption13(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580592362));
}

internal void ConfigureOption14(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435172));
}

internal void ConfigureOption15(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435194));
}

internal void ConfigureOption16(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435083));
}

internal void ConfigureOption17(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435088));
}

internal void ConfigureOption18(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580435107));
}

internal void ConfigureOption19(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433785));
}

internal void ConfigureOption20(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433672));
}

internal void ConfigureOption21(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433688));
}

internal void ConfigureOption22(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433705));
}

internal void ConfigureOption23(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433721));
}

internal void ConfigureOption24(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433871));
}

internal void ConfigureOption25(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580658565));
}

internal void ConfigureOption26(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433886));
}

internal void ConfigureOption27(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433875));
}

internal void ConfigureOption28(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433889));
}

internal void ConfigureOption29(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433910));
}

internal void ConfigureOption30(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580486689));
}

internal void ConfigureOption31(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433793));
}

internal void ConfigureOption32(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433812));
}

internal void ConfigureOption33(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433835));
}

internal void ConfigureOption34(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580633946));
}

internal void ConfigureOption35(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433849));
}

internal void ConfigureOption36(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580486674));
}

internal void ConfigureOption37(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433487));
}

internal void ConfigureOption38(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580433420));
}

internal void ConfigureOption39(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580440310));
}

internal void ConfigureOption40(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580440193));
}

internal void ConfigureOption41(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580440211));
}

internal void ConfigureOption42(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580440252));
}

/// <summary>
/// Uses the same id as the message rule in the Alert, Confirm and Prompt bindings above, so this
/// scope is named with that same string.
/// </summary>
internal void ConfigureOption43(ScopeNode2.ScopeBuilder scope)
{
    scope.WithName(StringDecoder2.GetString(1580488351));
}

}
}
