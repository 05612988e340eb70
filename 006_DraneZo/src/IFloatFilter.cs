/// <summary>
/// Applies a callback over float arrays, tests acceptance, combines and scales values, and reports
/// min, max, mean and variance.
/// </summary>
internal interface IFloatFilter
{
	void Apply(float[] n, SampleFilterCallback rule);

	bool Accepts(float[] n);

	float Combine(float n, float error);

	float Scale(float n);

	float GetMinimum();

	float GetMaximum();

	float GetMean();

	float GetVariance();
}
