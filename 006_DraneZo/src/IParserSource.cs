/// <summary>
/// Parses a string with a property bag, a khq value and two flags; on success it yields a text, an
/// evaluator and a string through out parameters, and the second overload also takes an
/// IEnabledState.
/// </summary>
internal interface IParserSource
{
    bool TryParse(string p0, IPropertyBag p1, khq p2, bool p3, bool p4, out IMutableText p5, out IExpressionEvaluator p6, out string p7);
    bool TryParse(string p0, IPropertyBag p1, khq p2, bool p3, bool p4, IEnabledState p5, out IMutableText p6, out IExpressionEvaluator p7, out string p8);
}
