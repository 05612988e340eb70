/*
 * Holds an axis-aligned box as its minimum and maximum X and Y coordinates, stored as
 * single-precision floats.
 */
using System;

internal sealed class BoundsBox
{
	internal Single MinX;

	internal Single MinY;

	internal Single MaxX;

	internal Single MaxY;
}
