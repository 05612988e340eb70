/// <summary>
/// Get/set X and Y scale as doubles, a read-only angle, and an Apply method taking a metrics source
/// and a measurer.
/// </summary>
internal interface IGraphicsState2
{
	void Apply(IMetricsSource2 p0, IMeasurer p1);

	void SetScaleX(double p0);

	void SetScaleY(double p0);

	double GetScaleX();

	double GetScaleY();

	double GetAngle();
}
