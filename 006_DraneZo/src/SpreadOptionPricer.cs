/*
 * Prices a spread option as a standard normal cumulative probability of the two legs' combined
 * volatility, scaled by a percentage.
 */
using System;

internal sealed class SpreadOptionPricer : PricingModelBase
{
    protected override PriceResult PriceSpreadOption(OptionInstrument instrument, double percentage)
    {
        // For example, volatilities 0.3 and 0.4 give sqrt(0.25)/sqrt(2)≈0.354, so a percentage of
        // 100 yields Φ(0.354)≈0.638.
        return NormalDistribution.CumulativeProbability((percentage / 100) * (System.Math.Sqrt(System.Math.Pow(instrument.GetUnderlyings().GetFirstLeg().GetValue(PriceField.Volatility), 2) + System.Math.Pow(instrument.GetUnderlyings().GetSecondLeg().GetValue(PriceField.Volatility), 2)) / System.Math.Sqrt(2)));
    }
}
