/*
 * Returns olw arrays for a kvy, either unconstrained or within a given SizeF.
 */
using System.Drawing;

internal interface ILayoutProvider2
{
	olw[] GetLayout(kvy p0);

	olw[] GetLayoutInSize(kvy p0, SizeF p1);
}
