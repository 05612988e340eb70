/*
 * Defines the abstract host that script evaluation runs against. It exposes globals, a root option
 * set and named namespaces, and it accepts properties, context and bindings. It resolves names, or
 * compiles source within a scope, into IResult values that GetValue then turns into objects.
 */
using System.Collections.Generic;

/// <summary>
/// Derives from fav, and every member is abstract, so each subclass must supply all of them.
/// </summary>
internal abstract class ScriptHostBase : fav
{
    public abstract ActionInvoker GetGlobals();

    public abstract void SetProperty(string name, object value);

    public abstract void SetContext(CssObject context);

    public abstract void SetBindings(Dictionary<string, ckv> bindings);

    public abstract IResult GetMember(string name, RenderContext2 context);

    public abstract IResult CompileWithScope(string source, ard scope, RenderContext2 context);

    public abstract object GetValue(IResult result, RenderContext2 context);

    public abstract object GetValueByName(string name, RenderContext2 context);

    public abstract OptionSet GetRoot();

    /// <summary>
    /// Because of params, arguments can be passed one by one or as an array.
    /// </summary>
    public abstract void Invoke(object target, object thisObject, params object[] arguments);

    public abstract string Escape(string value);

    public abstract string Unescape(string value);

    public abstract IHandler<T> GetService<T>();

    public abstract OptionSet GetNamespace(string name);
}
