/*
 * Gradient brush holding arrays of IStrokeStyle entries, float values and float weights, each
 * array with its own getter and setter.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind((VersionLevel)3)]
internal interface IColorTable : IGradientBrush, IBrushBase, IDisposable
{
	IStrokeStyle[] GetEntries();

	void SetEntries(IStrokeStyle[] entries);

	/// <summary>
	/// Values and weights are passed as plain float arrays, separate from the entries.
	/// </summary>
	float[] GetValues();

	void SetValues(float[] values);

	float[] GetWeights();

	void SetWeights(float[] weights);
}
