/*
 * Exposes three array-valued properties as get and set pairs: IGradientStop2 swatches, float
 * weights and float offsets. The interface is COM-visible, is tagged for the Dom module and
 * inherits IDisposable.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// COM visibility plus the TSModuleOf tag decide where this interface is exposed outside .NET.
/// </summary>
[ComVisible(true)]
[TSModuleOf(TSModule.Dom)]
internal interface IColorTable2 : ICanvasState, IDocumentEntry, IDisposable
{
	IGradientStop2[] GetSwatches();
	void SetSwatches(IGradientStop2[] swatches);
	float[] GetWeights();
	void SetWeights(float[] weights);
	float[] GetOffsets();
	void SetOffsets(float[] offsets);
}
