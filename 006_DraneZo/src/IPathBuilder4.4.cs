/*
 * Cloneable path builder in which Clone is redeclared to return the builder type.
 */
using System;

internal interface IPathBuilder4 : ICloneable
{
	new IPathBuilder4 Clone();

	void MoveTo(double x, double y);

	void AddSegment(FontTransformData segment);
}
