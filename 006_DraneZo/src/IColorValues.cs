/*
 * Element list carrying four double components, each with its own getter and setter, on top of the
 * usual IElement enumeration.
 */
using System.Collections.Generic;

internal interface IColorValues : IElementList, IElement, IEnumerable<IElement>, System.Collections.IEnumerable, uis
{
	double GetFirst();

	void SetFirst(double value);

	double GetSecond();

	void SetSecond(double value);

	double GetThird();

	void SetThird(double value);

	double GetFourth();

	void SetFourth(double value);
}
