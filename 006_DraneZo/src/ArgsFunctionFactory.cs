/// <summary>
/// Builds a ywt from the source's argument list, which must hold one or two arguments. A null list
/// or any other count, zero included, throws qan with a table message.
/// </summary>
internal sealed class ArgsFunctionFactory : FunctionFactoryBase
{
  protected override IFormat __n9ecf57f44817da1c9eb0cfad(
    int position,
    IFormat source,
    IFormatContext context,
    CallInfo callInfo)
  {
    System.Collections.Generic.List<IFormat> arguments = source.__n32f7e25a4bb89208d8280391();
    if (arguments != null)
    {
      if (arguments.Count == 1)
        return new ywt(arguments[0]);
      if (arguments.Count == 2)
        return new ywt(arguments[0], arguments[1]);
    }
    throw new qan(StringTable2.ezih(935692756));
  }
}
