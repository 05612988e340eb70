/// <summary>
/// Turns a measurement into a CssLength3: type 33 gives unit 16, type 34 gives unit 17, and any
/// other type throws.
/// </summary>
internal abstract class KeywordParser2 : PropertyHandlerBase {
	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
		short unitType = measurement.GetInt16();
		if (unitType == 33) {
			return new CssLength3(measurement.GetSingle(), 16);
		}

		if (unitType == 34) {
			return new CssLength3(measurement.GetSingle(), 17);
		}

		throw CharUtils.InvalidValue(measurement.GetInt16());
	}
}
