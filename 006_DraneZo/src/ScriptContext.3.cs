/*
 * Abstract scripting host built on bus. Subclasses expose a scope and globals, set variables, load
 * named modules, and create and invoke objects within a BrowserWindow. They also call functions
 * with arguments, evaluate or resolve strings, look up scripts and build typed value collections.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

internal abstract class ScriptContext
    :bus
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract tvw Scope();

    /// <summary>
    /// Set variable
    /// </summary>
    public abstract void SetVariable(string name, object value);

    public abstract void Execute(StyleBase style);

    public abstract void LoadModules(Dictionary<string, djq> modules);

    public abstract daw CreateObject(string name, BrowserWindow window);

    public abstract daw CreateObject(string name, ajo prototype, BrowserWindow window);

    /// <summary>
    /// Invoke comes in two forms: by a daw function object, which CreateObject returns, or by name.
    /// </summary>
    public abstract object Invoke(daw function, BrowserWindow window);

    public abstract object Invoke(string name, BrowserWindow window);

    public abstract ValueNode GetGlobals();

    public abstract void Call(object target, object function, params object[] arguments);

    public abstract string Evaluate(string expression);
    public abstract string Resolve(string name);

    public abstract IValueSink<T> CreateCollection<T>();
    public abstract ValueNode Lookup(string script);
}
