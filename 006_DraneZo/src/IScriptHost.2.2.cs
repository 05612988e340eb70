/*
 * Declares a script host. It provides a wra context and sets named values. It looks names up into
 * tzn entries and resolves either an entry or a plain name within a read context. It also invokes
 * a method object on a target with arguments, reads AttributeSet nodes, gives display and type
 * names, and creates typed value writers.
 */
using System.Linq;
using DraneZo;

internal interface IScriptHost
{
    wra GetContext();
    void SetValue(string name, object value);
    tzn Lookup(string name, IReadContext context);
    void Invoke(object target, object method, object[] arguments);
    object Resolve(tzn entry, IReadContext context);
    object Resolve(string name, IReadContext context);
    AttributeSet GetRootNode();
    AttributeSet GetNode(string name);
    string GetDisplayName(string name);
    string GetTypeName(string name);
    IValueWriter<T> Create<T>();
}
