/// <summary>
/// Script-invoking converter that provides an object for a generic type argument.
/// </summary>
internal interface ITypedProvider : IConvertMeta, IScriptInvoker
{
    object Provide<T>();
}
