/*
 * Abstract base for IBindingContext that declares all of its members abstract, so a concrete
 * subclass supplies every behavior: looking up and binding names into BindingResult values,
 * evaluating them, loading settings, attaching to a target and creating typed writers.
 */
using System.Collections.Generic;

abstract class BindingContext : IBindingContext
{
    public abstract IBindingScope GetContext();

    public abstract void SetValue(string name, object value);
    public abstract void Attach(ICssObject target);
    public abstract void LoadSettings(Dictionary<string, BindingValue> settings);
    public abstract BindingResult Lookup(string name, IReadContext context);
    public abstract BindingResult Bind(string name, IBindingSource source, IReadContext context);
    /// <summary>
    /// Takes a BindingResult, the type that Lookup and Bind return; the overload below evaluates a
    /// raw expression string instead.
    /// </summary>
    public abstract object Evaluate(BindingResult result, IReadContext context);
    public abstract object Evaluate(string expression, IReadContext context);
    public abstract AttributeSet GetAttributes();
    public abstract void Invoke(object target, object method, params object[] args);
    public abstract string GetDisplayName(string name);
    public abstract string GetTypeName(string name);
    public abstract IValueWriter<T> Create<T>();
    public abstract AttributeSet GetNode(string name);
}
