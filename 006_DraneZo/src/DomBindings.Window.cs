/*
 * Describes the script-facing shape of WindowElement to a node-definition builder and supplies the
 * small accessor methods that builder calls back into. RegisterBindings gives the type number and
 * parent slot, then chains three kinds of item. Property items each receive a PropertyDefinition
 * builder. Function items each receive a FunctionBinding builder. Scope items either set only a
 * name or hand off to a ConfigureOption or filter method. Every name is fetched through
 * StringDecoder2 by numeric key, and each getter or handler forwards to a member of the
 * WindowElement it is given without adding logic of its own.
 */
using System;

internal sealed partial class DomBindings : IEntryAcceptor
{
private sealed partial class BindingHandlers
{
/// <summary>
/// Called on the single BindingHandlers reached through Instance; every chained call returns the
/// builder, so the whole registration is one expression. Some function items are inline lambdas
/// rather than methods so their handler can point at a differently shaped method such as
/// CallIndexed or TransformString.
/// </summary>
internal void RegisterBindings(NodeDefinition.Builder2 builder)
{
// Among the scope items, the inline lambdas only call WithName, while the others hand the same
// scope builder to ConfigureOption01 through ConfigureOption43 or to one of the Apply filter
// methods.
builder.SetType<WindowElement>(138).WithParent(MessageSchema.SchemaSlot034)
    .AddNrqItem(Instance.BindNavigator)
    .AddNrqItem(Instance.BindConsole)
    .AddNrqItem(Instance.BindWindow)
    .AddNrqItem(Instance.BindSelf)
    .AddNrqItem(Instance.BindDocument)
    .AddNrqItem(Instance.BindName)
    .AddNrqItem(Instance.BindLocation2)
    .AddNrqItem(Instance.BindTop2)
    .AddNrqItem(Instance.BindOpener)
    .AddNrqItem(Instance.BindParent)
    .AddNrqItem(Instance.BindFrameElement)
    .AddNrqItem(Instance.BindLocalStorage)
    .AddNrqItem(Instance.BindDefaultView2)
    .AddJgzItem(Instance.BindIndexedCall)
    .AddJgzItem(function =>
    {
    // This uses the same name key as BindIndexedCall and BindSingleCall, so that name is
    // registered three times with one, two or three rules. Across the function bindings here,
    // WithOption appears only where the handler returns a value, and its column matches that
    // return type: IntColumn pairs with int.
    FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580440555)).WithOption(MessageSchema.IntColumn).AddRule(StringDecoder2.GetString(1580440570), MessageSchema.ObjectColumn, false).AddRule(StringDecoder2.GetString(1580440456), MessageSchema.IntColumn, false);
    // The generic arguments read as the element, then one type per rule in rule order, then the
    // return type. Here ObjectColumn maps to object, IntColumn maps to int, and the result is the
    // int from CallIndexed.
    binding.WithHandler<WindowElement, object, int, int>(new Func<WindowElement, object, int, int>(Instance.CallIndexed));
    })
    .AddJgzItem(Instance.BindSingleCall)
    .AddJgzItem(Instance.BindIndexedObject)
    .AddJgzItem(Instance.BindObject)
    .AddJgzItem(Instance.BindObjectAction)
    .AddJgzItem(Instance.BindStringAction)
    .AddJgzItem(Instance.BindStringPredicate)
    .AddJgzItem(Instance.BindStringConcat)
    .AddJgzItem(Instance.BindStringFunc)
    .AddJgzItem(function =>
    {
    // One string rule with a string option; the handler is TransformString, so the input and
    // result columns are both StringColumn.
    FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580440185)).WithOption(MessageSchema.StringColumn).AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false);
    binding.WithHandler<WindowElement, string, string>(new Func<WindowElement, string, string>(Instance.TransformString));
    })
    .AddJgzItem(Instance.BindStringResponse)
    .AddJgzItem(Instance.BindEntrySet)
    .AddJgzItem(Instance.BindEntrySetFlag)
    .AddJgzItem(function =>
    {
    // There is no WithOption call, and the handler is an Action rather than a Func, because
    // window.entl returns nothing to pass back. The SchemaSlot033 rule is the column that reaches
    // the handler as IEventListener.
    FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580435767)).AddRule(StringDecoder2.GetString(1580698809), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580435735), MessageSchema.SchemaSlot033, false);
    binding.WithHandler<WindowElement, string, IEventListener>(new Action<WindowElement, string, IEventListener>((window, type, listener) => window.entl(type, listener)));
    })
    .AddJgzItem(Instance.BindEntryRemoveFlag)
    .AddJgzItem(Instance.BindRequestPredicate)
    .AddJgzItem(Instance.BindObjectArrayFunc)
    .AddJgzItem(Instance.BindIntAction)
    .AddJgzItem(function =>
    {
    FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580440467)).WithOption(MessageSchema.IntColumn).AddRule(StringDecoder2.GetString(1580440570), MessageSchema.ObjectColumn, false).AddRule(StringDecoder2.GetString(1580440456), MessageSchema.IntColumn, false).AddRule(StringDecoder2.GetString(1580440478), MessageSchema.ObjectArrayColumn, true);
    binding.WithHandler<WindowElement, object, int, object[], int>(new Func<WindowElement, object, int, object[], int>(Instance.ReadIndexedArray));
    })
    .AddJgzItem(Instance.BindIntIndexAction)
    .AddJgzItem(function =>
    {
    // SchemaSlot028 is also the value column BindFrameElement uses for Element6, so this rule
    // takes the same element type. The SchemaSlot012 option pairs with the ICssStyleDeclaration
    // result of ResolveKey.
    FunctionBinding.Builder2 binding = function.WithName(StringDecoder2.GetString(1580440285)).WithOption(MessageSchema.SchemaSlot012).AddRule(StringDecoder2.GetString(1580596839), MessageSchema.SchemaSlot028, false);
    binding.WithHandler<WindowElement, Element6, ICssStyleDeclaration>(new Func<WindowElement, Element6, ICssStyleDeclaration>(Instance.ResolveKey));
    })
    .AddJgzItem(Instance.BindLookup)
    .AddPysItem(Instance.ConfigureOption01)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435360)))
    .AddPysItem(Instance.ConfigureOption02)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435016)))
    .AddPysItem(Instance.ConfigureOption03)
    .AddPysItem(Instance.ConfigureOption04)
    .AddPysItem(Instance.ConfigureOption05)
    .AddPysItem(Instance.ConfigureOption06)
    .AddPysItem(Instance.ConfigureOption07)
    .AddPysItem(Instance.ConfigureOption08)
    .AddPysItem(Instance.ConfigureOption09)
    .AddPysItem(Instance.ConfigureOption10)
    .AddPysItem(Instance.ConfigureOption11)
    .AddPysItem(Instance.ConfigureOption12)
    .AddPysItem(Instance.ConfigureOption13)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435158)))
    .AddPysItem(Instance.ConfigureOption14)
    .AddPysItem(Instance.ConfigureOption15)
    .AddPysItem(Instance.ConfigureOption16)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580435103)))
    .AddPysItem(Instance.ConfigureOption17)
    .AddPysItem(Instance.ConfigureOption18)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433742)))
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433758)))
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433774)))
    .AddPysItem(Instance.ConfigureOption19)
    .AddPysItem(Instance.ConfigureOption20)
    .AddPysItem(Instance.ConfigureOption21)
    .AddPysItem(Instance.ConfigureOption22)
    .AddPysItem(Instance.ConfigureOption23)
    .AddPysItem(Instance.ConfigureOption24)
    .AddPysItem(Instance.ConfigureOption25)
    .AddPysItem(Instance.ConfigureOption26)
    .AddPysItem(Instance.ConfigureOption27)
    .AddPysItem(Instance.ConfigureOption28)
    .AddPysItem(Instance.ConfigureOption29)
    .AddPysItem(Instance.ConfigureOption30)
    .AddPysItem(Instance.ConfigureOption31)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580681050)))
    .AddPysItem(Instance.ConfigureOption32)
    .AddPysItem(Instance.ConfigureOption33)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580487058)))
    .AddPysItem(Instance.ConfigureOption34)
    .AddPysItem(Instance.ConfigureOption35)
    .AddPysItem(Instance.ConfigureOption36)
    .AddPysItem(Instance.ConfigureOption37)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433501)))
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433516)))
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580433507)))
    .AddPysItem(Instance.ConfigureOption38)
    .AddPysItem(Instance.ConfigureOption39)
    .AddPysItem(Instance.ConfigureOption40)
    .AddPysItem(Instance.ConfigureOption41)
    .AddPysItem(Instance.ConfigureOption42)
    .AddPysItem(Instance.ConfigureOption43)
    .AddPysItem(Instance.ApplyNameFilter)
    .AddPysItem(Instance.ApplyLocalNameFilter)
    .AddPysItem(scope => scope.WithName(StringDecoder2.GetString(1580459344)))
    .AddPysItem(Instance.ApplyNamespaceFilter)
    .AddPysItem(Instance.ApplyPrefixFilter)
    .AddPysItem(Instance.ApplyTypeFilter)
    .AddPysItem(Instance.ApplyAttributeFilter);
}
/// <summary>
/// Property binders follow one pattern: a name, a value column that fixes the property's type, then
/// a getter typed as WindowElement to that type. This binder reads window.Navigator through a
/// lambda instead of a named method.
/// </summary>
internal void BindNavigator(PropertyDefinition.Builder2 builder)
{
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440432)).WithValueDatum(MessageSchema.AqaColumn);
property.WithGetter<WindowElement, Navigator2>(window => window.Navigator);
}
internal void BindConsole(PropertyDefinition.Builder2 builder)
{
// Unlike BindNavigator, the getter is a named method, GetConsole, which forwards to
// window.Console.
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440320)).WithValueDatum(MessageSchema.SchemaSlot009);
property.WithGetter<WindowElement, IConsole>(Instance.GetConsole);
}
internal IConsole GetConsole(WindowElement window)
{
return window.Console;
}
internal void BindWindow(PropertyDefinition.Builder2 builder)
{
// YrnColumn is the value column for every IWindowHost2 property here: window, self, top, opener
// and parent. Only the getter chosen differs among them.
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440342)).WithValueDatum(MessageSchema.YrnColumn);
property.WithGetter<WindowElement, IWindowHost2>(Instance.GetWindow);
}
internal IWindowHost2 GetWindow(WindowElement window)
{
return window.Window;
}
internal void BindSelf(PropertyDefinition.Builder2 builder)
{
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440357)).WithValueDatum(MessageSchema.YrnColumn);
property.WithGetter<WindowElement, IWindowHost2>(Instance.GetSelf);
}
internal IWindowHost2 GetSelf(WindowElement window)
{
return window.Self;
}
internal void BindDocument(PropertyDefinition.Builder2 builder)
{
// SchemaSlot016 carries the DomDocument; only a getter is registered, so scripts can read the
// property but not assign it.
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580720089)).WithValueDatum(MessageSchema.SchemaSlot016);
property.WithGetter<WindowElement, DomDocument>(window => window.Document);
}
internal void BindName(PropertyDefinition.Builder2 builder)
{
// Name is the only property in this group registered with WithAccessors, which takes the getter
// first and the setter second. It is therefore the only one that can be written.
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580696750)).WithValueDatum(MessageSchema.StringColumn);
property.WithAccessors<WindowElement, string>(Instance.GetName, Instance.SetName);
}
internal string GetName(WindowElement window)
{
return window.Name;
}
/// <summary>
/// The value is stored as given, with no check in this method, so a null or empty name reaches
/// window.Name unchanged.
/// </summary>
internal void SetName(WindowElement window, string name)
{
window.Name = name;
}
internal void BindLocation2(PropertyDefinition.Builder2 builder)
{
// SchemaSlot057 carries the LocationProxy returned by window.Location; no setter is bound for this
// property.
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580447883)).WithValueDatum(MessageSchema.SchemaSlot057);
property.WithGetter<WindowElement, LocationProxy>(Instance.GetLocation);
}
internal LocationProxy GetLocation(WindowElement window)
{
return window.Location;
}
internal void BindTop2(PropertyDefinition.Builder2 builder)
{
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580697898)).WithValueDatum(MessageSchema.YrnColumn);
property.WithGetter<WindowElement, IWindowHost2>(Instance.GetTop);
}
internal IWindowHost2 GetTop(WindowElement window)
{
return window.Top;
}
internal void BindOpener(PropertyDefinition.Builder2 builder)
{
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440382)).WithValueDatum(MessageSchema.YrnColumn);
property.WithGetter<WindowElement, IWindowHost2>(Instance.GetOpener);
}
internal IWindowHost2 GetOpener(WindowElement window)
{
return window.Opener;
}
internal void BindParent(PropertyDefinition.Builder2 builder)
{
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580690723)).WithValueDatum(MessageSchema.YrnColumn);
property.WithGetter<WindowElement, IWindowHost2>(Instance.GetParent);
}
internal IWindowHost2 GetParent(WindowElement window)
{
return window.Parent;
}
internal void BindFrameElement(PropertyDefinition.Builder2 builder)
{
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440525)).WithValueDatum(MessageSchema.SchemaSlot028);
property.WithGetter<WindowElement, Element6>(Instance.GetFrameElement);
}
internal Element6 GetFrameElement(WindowElement window)
{
return window.FrameElement;
}
internal void BindLocalStorage(PropertyDefinition.Builder2 builder)
{
// SchemaSlot079 carries IStorage; the getter returns window.LocalStorage itself rather than a
// wrapper.
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580440542)).WithValueDatum(MessageSchema.SchemaSlot079);
property.WithGetter<WindowElement, IStorage>(Instance.GetLocalStorage);
}
internal IStorage GetLocalStorage(WindowElement window)
{
return window.LocalStorage;
}
internal void BindDefaultView2(PropertyDefinition.Builder2 builder)
{
// ItColumn maps to IDocumentHost, read from window.DefaultView.
PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448716)).WithValueDatum(MessageSchema.ItColumn);
property.WithGetter<WindowElement, IDocumentHost>(Instance.GetDefaultView);
}
internal IDocumentHost GetDefaultView(WindowElement window)
{
return window.DefaultView;
}
internal void BindIndexedCall(FunctionBinding.Builder2 builder)
{
// This is the three-rule form of the shared name. As in ReadIndexedArray, the trailing rule alone
// passes true, and its object arrives as the last lambda argument. The lambda calls
// window.SetTimeout with a capital S, which is a different member from the setTimeout used by
// CallIndexed and BindSingleCall.
FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580440555)).WithOption(MessageSchema.IntColumn).AddRule(StringDecoder2.GetString(1580440570), MessageSchema.ObjectColumn, false).AddRule(StringDecoder2.GetString(1580440456), MessageSchema.IntColumn, false).AddRule(StringDecoder2.GetString(1580440478), MessageSchema.ObjectColumn, true);
binding.WithHandler<WindowElement, object, int, object, int>(new Func<WindowElement, object, int, object, int>((window, handler, timeout, argument) => window.SetTimeout(handler, timeout, argument)));
}
internal int CallIndexed(WindowElement window, object handler, int timeout)
{
return window.setTimeout(handler, timeout);
}
internal void BindSingleCall(FunctionBinding.Builder2 builder)
{
// This is the one-rule form of the shared name: only the object rule is declared, so the lambda
// calls the single-argument setTimeout and returns its int through the IntColumn option.
FunctionBinding.Builder2 binding = builder.WithName(StringDecoder2.GetString(1580440555)).WithOption(MessageSchema.IntColumn).AddRule(StringDecoder2.GetString(1580440570), MessageSchema.ObjectColumn, false);
binding.WithHandler<WindowElement, object, int>(new Func<WindowElement, object, int>((window, handler) => window.setTimeout(handler)));
}
}
}
