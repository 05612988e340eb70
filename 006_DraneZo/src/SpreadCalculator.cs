/*
 * Converts a percentage into an amount of the session's normalized diagonal, sqrt(w²+h²)/sqrt(2).
 * For example, 100 by 100 at 50 percent gives 50.
 */
using System;

internal sealed class SpreadCalculator : ProjectorRegistry
{
	protected override Quantity2 ComputeSpread(ISessionScope scope, double percent)
	{
		Amount val = Measurement.CreateHzmSixth(percent / 100.0 * (Math.Sqrt(Math.Pow(scope.GetSession().GetWidth().ConvertTo(TagKind.Option14), 2.0) + Math.Pow(scope.GetSession().GetHeight().ConvertTo(TagKind.Option14), 2.0)) / Math.Sqrt(2.0)));
		return val;
	}
}
