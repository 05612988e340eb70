/*
 * Scripting host contract: engine access, global values, handles, evaluation by handle or by name,
 * function invocation with arguments, default and named tables, text encoding and decoding, and
 * typed handler resolution.
 */
namespace DraneZo
{
    internal interface IScriptHost
    {
        ActionInvoker GetEngine();
        void SetGlobal(string name, object value);
        dxm GetHandle(string name, Descriptor descriptor);
        void Invoke(object target, object function, object[] arguments);
        object Evaluate(dxm handle, Descriptor descriptor);
        object Evaluate(string name, Descriptor descriptor);
        BaseTable GetDefaults();
        BaseTable GetNamed(string name);
        string Encode(string text);
        string Decode(string text);
        IHandler2<T> Resolve<T>();
    }
}
