/// <summary>
/// Settings with minimum, maximum and auto-scale accessors, a range, a unit, and an Apply step for
/// TextAlignment2.
/// </summary>
internal interface ISettingsHolder
{
	void Apply(TextAlignment2 handler);

	rsv GetRange();

	double GetMinimum();

	void SetMinimum(double value);

	double GetMaximum();

	void SetMaximum(double value);

	IBoundsProvider GetUnit();

	bool IsAutoScale();

	void SetAutoScale(bool value);
}
