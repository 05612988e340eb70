/*
 * Resolves a percentage of the context frame's reference length in points; e.g. 25 of a 200-point
 * reference gives 50.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
internal sealed class PercentageOfFrame : LengthCalculator
{
	protected override LengthValue Calculate(LengthContext context, double value)
	{
		return LengthFactory.Create(value / 100.0 * context.GetFrame().GetReferenceLength().ConvertTo(LengthUnit.Point));
	}
}
