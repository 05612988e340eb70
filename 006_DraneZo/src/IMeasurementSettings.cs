/// <summary>
/// Holds width, height, X and Y offsets, spacing and weight as doubles. ApplyStyle and ApplyUnits
/// apply a metrics source, and ApplyStyle also uses a measurer.
/// </summary>
internal interface IMeasurementSettings
{
	void ApplyStyle(IMetricsSource2 source, IMeasurer measurer);

	void SetWidth(double width);

	void SetHeight(double height);

	void ApplyUnits(IMetricsSource2 source);

	double GetWidth();

	void SetOffsetX(double offsetX);

	double GetOffsetX();

	void SetOffsetY(double offsetY);

	double GetOffsetY();

	void SetSpacing(double spacing);

	double GetSpacing();

	void SetWeight(double weight);

	double GetWeight();
}
