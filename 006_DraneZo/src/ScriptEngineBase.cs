/*
 * Abstract script engine implementing IScriptHost, covering getting, setting and invoking members,
 * scopes, text conversion and typed handler creation.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;
using System.Xml.XPath;
abstract class ScriptEngineBase : IScriptHost
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract Dispatcher GetDispatcher();
    public abstract void SetMember(string p0, object p1);
    public abstract void Register(CssNodeBase p0);
    public abstract void SetTypes(Dictionary<string, skx> p0);
    /// <summary>
    /// GetMember has a two-argument and a three-argument form; both return dbu, which InvokeMember
    /// accepts.
    /// </summary>
    public abstract dbu GetMember(string p0, tfa p1);
    public abstract dbu GetMember(string p0, dfc p1, tfa p2);
    public abstract object InvokeMember(dbu p0, tfa p1);
    public abstract object InvokeNamed(string p0, tfa p1);
    public abstract ITagNode GetScope();
    /// <summary>
    /// Extra arguments go through params, so callers may list them individually or pass a single
    /// object array.
    /// </summary>
    public abstract void CallMethod(object p0, object p1, params object[] p2);
    public abstract string ConvertToText(string p0);
    public abstract string EscapeText(string p0);
    /// <summary>
    /// The generic parameter fixes the element type of the IHandler that comes back.
    /// </summary>
    public abstract IHandler<T> CreateTyped<T>();
    public abstract ITagNode GetScopeByName(string p0);
}
