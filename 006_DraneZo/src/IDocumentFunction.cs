/// <summary>
/// Combines meta conversion and script invocation with a generic Evaluate method that returns its
/// result as an object.
/// </summary>
internal interface IDocumentFunction : IConvertMeta, IScriptInvoker
{
    object Evaluate<T>();
}
