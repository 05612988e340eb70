/*
 * Path that can be extended by lines or osl segments; its Clone hides ICloneable.Clone with a
 * typed result.
 */
using System;

internal interface ICloneablePath : ICloneable
{
	new ICloneablePath Clone();

	void LineTo(double x, double y);

	void Append(osl segment);
}
