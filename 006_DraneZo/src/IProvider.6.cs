/*
 * Returns coordinate axes for an AxisRequest.
 */
using System.Collections.Generic;

#pragma warning disable 1591

internal interface IProvider
{
    List<ICoordinateAxis> GetAxes(AxisRequest request);
}
