/*
 * COM-visible, disposable contract that gets and sets three arrays whole: points as color styles,
 * and weights and knots as floats.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind(ElementKind.Interface)]
internal interface IBufferHolder : IMatrixHolder, IUsageHandle, IDisposable
{
	IColorStyle[] GetPoints();

	void SetPoints(IColorStyle[] points);

	float[] GetWeights();

	void SetWeights(float[] weights);

	float[] GetKnots();

	void SetKnots(float[] knots);
}
