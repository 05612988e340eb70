/*
 * Extends ArrayOperand over IPdfObject items with double get and set pairs for left, top, width
 * and height.
 */
using System.Collections.Generic;

internal interface IRealProperty : ArrayOperand, IPdfObject, IEnumerable<IPdfObject>, INodeInfo
{
	double GetLeft();

	void SetLeft(double value);

	double GetTop();

	void SetTop(double value);

	double GetWidth();

	void SetWidth(double value);

	double GetHeight();

	void SetHeight(double value);
}
