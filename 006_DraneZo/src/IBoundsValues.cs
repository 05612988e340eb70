/*
 * Node-list contract that adds four edge values, left, top, right and bottom, each a double with
 * its own getter and setter.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IBoundsValues : INodeList, IStyleContext2, IEnumerable<IStyleContext2>, IEnumerable, IDocumentNode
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
