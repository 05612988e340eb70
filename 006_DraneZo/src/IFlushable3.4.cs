/// <summary>
/// Declares a single parameterless Flush call.
/// </summary>
internal interface IFlushable3
{
  void Flush();
}
