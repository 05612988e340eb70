/*
 * Node collection contract that carries minimum, maximum, mean and deviation values, each of which
 * can be set.
 */
using System.Collections.Generic;

internal interface IMetricSeries : IItemCollection2, INode2, IEnumerable<INode2>, IDocumentContext
{
	double GetMin();

	void SetMin(double value);

	double GetMax();

	void SetMax(double value);

	double GetMean();

	void SetMean(double value);

	double GetDeviation();

	void SetDeviation(double value);
}
