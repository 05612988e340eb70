/// <summary>
/// A contract with one Intercept method that receives a RuleCheckerBase.
/// </summary>
internal interface IInterceptor
{
    void Intercept(RuleCheckerBase checker);
}
