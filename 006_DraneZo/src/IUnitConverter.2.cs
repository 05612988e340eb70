/*
 * Converts one double value to another through a single method.
 */
using System;

internal interface IUnitConverter
{
    double Convert(double value);
}
