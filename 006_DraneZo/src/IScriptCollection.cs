using DraneZo;

using DraneZo.Operators;

/// <summary>
/// Cast&lt;T&gt; returns object, so callers still cast the result.
/// </summary>
internal interface IScriptCollection : IConvertMeta, IScriptInvoker {
    object Cast<T>();

    bool IsEmpty();
}
