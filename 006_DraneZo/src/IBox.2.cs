/*
 * Node with children whose left, top, right and bottom edges are doubles, each with its own getter
 * and setter.
 */
using System.Collections.Generic;

internal interface IBox : IChildList, INode3, IEnumerable<INode3>, System.Collections.IEnumerable, IElementContext
{
	double GetLeft();

	void SetLeft(double value);

	double GetTop();

	void SetTop(double value);

	double GetRight();

	void SetRight(double value);

	double GetBottom();

	void SetBottom(double value);
}
