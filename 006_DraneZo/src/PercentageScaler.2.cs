/// <summary>
/// Divides the percentage by 100 (15 becomes 0.15) and multiplies the result by the quote's value
/// from bgbj(Currency.cvsl), wrapping the product with MoneyFactory.dugg.
/// </summary>
internal sealed class PercentageScaler : Calculator
{
    protected override Price ScaleByPercent(Quote quote, double percent)
    {
        double fraction = percent / 100d;
        double factor = fraction;
        Quote source = quote;
        double num = factor;
        Money result = MoneyFactory.dugg(num * source.__n339adc2cf8042ef2b99aec4b().bvlq().bgbj(Currency.cvsl));
        return result;
    }
}
