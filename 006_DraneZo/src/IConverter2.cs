/// <summary>
/// Generic converter from TSource to a ConvertResult of TResult, combined with the base, metadata
/// and script-invoker interfaces.
/// </summary>
interface IConverter2<TSource, TResult> : IConvertBase , IConvertMeta , IScriptInvoker {
  ConvertResult<TResult> Convert(TSource value);
}
