/*
 * Holds an aze transform and a list of float weights. Weights returns the live list, and Values
 * replaces it.
 */
using System.Collections.Generic;

internal sealed class SampleSeries : IPathData
{
	private aze transform;
	private List<float> weights;

	public SampleSeries() : base()
	{
		weights = new List<float>();
	}

	public aze Transform()
	{
		return transform;
	}

	public void Transform(aze value)
	{
		transform = value;
	}

	public List<float> Weights()
	{
		return weights;
	}

	public void Values(List<float> value)
	{
		weights = value;
	}
}
