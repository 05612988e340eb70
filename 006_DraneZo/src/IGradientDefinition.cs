/*
 * Disposable, script-exposed gradient contract that holds arrays of stops, offsets and weights,
 * each read and replaced as a whole.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Exposed)]
internal interface IGradientDefinition : IImageCore, IResolvedType, IDisposable
{
	IGradientStop2[] GetStops();

	void SetStops(IGradientStop2[] stops);

	float[] GetOffsets();

	void SetOffsets(float[] offsets);

	float[] GetWeights();

	void SetWeights(float[] weights);
}
