/*
 * Abstract script-engine base that implements IScriptEngine. It exposes a global ScriptBridge,
 * sets variables, runs a CssObject script, and registers modules by name. Members resolve to bdo
 * values by name or are built as functions over a ktl scope, and either a bdo or a raw code string
 * runs against a ResolveContext. It also calls functions with a target and arguments, resolves and
 * escapes names, creates typed wrappers, and returns root or named scopes.
 */
using System.Collections.Generic;

internal abstract class ScriptContextBase : IScriptEngine {
    [System.Runtime.CompilerServices.SpecialName]
    public abstract ScriptBridge GetGlobal();
    public abstract void SetVariable(string name, object value);
    public abstract void RunScript(CssObject script);
    public abstract void SetModules(System.Collections.Generic.Dictionary<string, mlv> modules);
    public abstract bdo LookupMember(string name, ResolveContext context);
    public abstract bdo CreateFunctionWithScope(string name, ktl scope, ResolveContext context);
    public abstract object Execute(bdo function, ResolveContext context);
    public abstract object Execute(string code, ResolveContext context);
    public abstract AbstractNodeList GetRootScope();
    public abstract void Call(object function, object target, params object[] arguments);
    public abstract string ResolveName(string name);
    public abstract string EscapeName(string name);
    public abstract IHandler3<T> CreateWrapper<T>();
    public abstract AbstractNodeList GetScope(string name);
}
