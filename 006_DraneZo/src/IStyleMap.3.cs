/*
 * Style dictionary node, also a composite list and an enumerable string-keyed map of PDF objects,
 * with getter and setter pairs of INumericValue for left, right and top, for each of the four
 * border sides, and for each of the four padding sides.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyleMap : ICompositeList, IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	INumericValue GetLeft();

	void SetLeft(INumericValue value);

	INumericValue GetRight();

	void SetRight(INumericValue value);

	INumericValue GetTop();

	void SetTop(INumericValue value);

	INumericValue GetBorderTop();

	void SetBorderTop(INumericValue value);

	INumericValue GetBorderLeft();

	void SetBorderLeft(INumericValue value);

	INumericValue GetBorderRight();

	void SetBorderRight(INumericValue value);

	INumericValue GetBorderBottom();

	void SetBorderBottom(INumericValue value);

	INumericValue GetPaddingTop();

	void SetPaddingTop(INumericValue value);

	INumericValue GetPaddingLeft();

	void SetPaddingLeft(INumericValue value);

	INumericValue GetPaddingRight();

	void SetPaddingRight(INumericValue value);

	INumericValue GetPaddingBottom();

	void SetPaddingBottom(INumericValue value);
}
