/// <summary>
/// Function of one argument that converts the argument's object value to a double and wraps it in a
/// myx with the context's ceft() value. Its evaluator always reports rank 0, order 0 and constant
/// 1.0.
/// </summary>
internal sealed class ConvertToDoubleFunction : FunctionBase
{
  public override int GetArgumentCount() => 1;

  public override IMetricsProvider CreateEvaluator()
  {
    return new ConvertToDoubleFunction.ConstantEvaluator();
  }

  public override IFormat __n2cedb83fbdd2463f55958919(
    IFormat[] arguments,
    CallContext context)
  {
    object obj = arguments[0].__n16113a4107e2dbdca4b90831();
    // A null value is rejected before the call checks.
    if (obj == null)
      throw new qan(StringTable2.ezih(935749248));
    CallInfo callInfo = context.cefu();
    // The call's ceve().dwzd() text must equal a fixed table string, and the tzz from cevf() must
    // report ezvv() false. Either failure throws qan, so no conversion happens.
    if (!StringTable2.ezih(935749189).Equals(callInfo.ceve().dwzd()))
      throw new qan(StringTable2.ezih(935749231));
    if (((tzz) callInfo.cevf()).ezvv())
      throw new qan(StringTable2.ezih(935749183));
    return new myx(System.Convert.ToDouble(obj), context.ceft());
  }

  private sealed class ConstantEvaluator : IMetricsProvider
  {
    public int GetRank(oz item) => 0;

    public double GetConstant() => 1.0;

    public int GetOrder() => 0;
  }
}
