using DraneZo;

using DraneZo.Operators;

/// <summary>
/// CastMap takes key and value types. Its result is untyped object.
/// </summary>
internal interface IConvertBase : IConvertMeta, IScriptInvoker {
    object CastMap<TKey, TValue>();

    object GetKeys();
}
