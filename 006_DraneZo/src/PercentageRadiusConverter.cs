/// <summary>
/// Turns a percentage into a length: percentage/100 times the root of the sum of squares of two
/// geometry values, divided by √2. For 300 and 400 at 50, that gives 500 / 1.414 × 0.5 ≈ 176.8.
/// </summary>
internal sealed class PercentageRadiusConverter : LengthCalculatorBase {
	public PercentageRadiusConverter() {
	}

	protected override LengthValue ConvertToRadius(ElementGeometry geometry, double percentage) {
		return LengthFactory.dcgx(percentage / 100d * (System.Math.Sqrt(System.Math.Pow(geometry.bzko().bykl().aspq(UnitSystem.adtl), 2d) + System.Math.Pow(geometry.bzko().bykn().aspq(UnitSystem.adtl), 2d)) / System.Math.Sqrt(2d)));
	}
}
