/*
 * Measures an rqq tile into kgc results, optionally within a given size.
 */
using System.Drawing;

internal interface IShapeMeasurer
{
	kgc[] Measure(rqq tile);

	kgc[] Measure(rqq tile, SizeF size);
}
