/*
 * Value list that adds a getter and a setter for each of four doubles, named first through fourth.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INumericList : IValueList, IPdfElement, IEnumerable<IPdfElement>, IEnumerable, IDrawableNode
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
