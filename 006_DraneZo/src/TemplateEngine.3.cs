/*
 * Abstract script context for templates. Subclasses provide scopes (current, global and by name),
 * variables and value sets, and bindings or elements built from expressions with arguments. They
 * also handle evaluation, function invocation on a target, text translation and normalization,
 * applying CSS nodes, and resolving typed consumers. Evaluate has two routes, both taking an
 * argument list: one runs a binding already built by CreateBinding or CreateElement, and the other
 * runs a raw expression string.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class TemplateEngine : IScriptContext
{
    [SpecialName]
    public abstract ICallbackHost GetScope();
    public abstract void SetVariable(string name, object value);
    public abstract void Apply(CssNode node);
    public abstract void SetValues(Dictionary<string, TemplateValue> values);
    public abstract BindingValue CreateBinding(string expression, ArgumentList arguments);
    public abstract BindingValue CreateElement(string name, ElementOptions options, ArgumentList arguments);
    public abstract object Evaluate(BindingValue binding, ArgumentList arguments);
    public abstract object Evaluate(string expression, ArgumentList arguments);
    public abstract ScriptScope GetGlobalScope();
    /// <summary>
    /// The arguments go into a params array, so callers can list them inline or pass an existing
    /// array.
    /// </summary>
    public abstract void Invoke(object target, object function, params object[] arguments);
    public abstract string Translate(string text);
    public abstract string Normalize(string text);
    public abstract IConsumer<T> Resolve<T>();
    public abstract ScriptScope GetScopeByName(string name);
}
