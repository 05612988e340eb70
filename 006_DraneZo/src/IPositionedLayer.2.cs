/*
 * Layer and resource holder with a float opacity and an offset held as a pair of floats.
 */
using System;

#pragma warning disable CS1591
internal interface IPositionedLayer : ILayer, IResourceHolder, IDisposable
{
	float GetOpacity();

	void SetOpacity(float opacity);

	Tuple<float, float> GetOffset();

	void SetOffset(Tuple<float, float> offset);
}
#pragma warning restore CS1591
