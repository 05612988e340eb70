/*
 * Single-method contract that converts a ryl source into an IMetricValue.
 */
using System;

internal interface IConverter
{
    IMetricValue Convert(ryl source);
}
