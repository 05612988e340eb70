/*
 * A property store over a node tree. It computes by index and ComputeMode and binds a
 * PropertyBinding. It exposes three values, each with its own is-set check, and top, middle and
 * bottom ranges.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using SType = System.Type;

internal interface IPropertyStore3 : INodeTree3, IPropertyStore
{
	int Compute(int index, ComputeMode mode);
	void Bind(PropertyBinding binding);
	PropertyValue GetFirst();
	bool IsFirstSet();
	PropertyValue GetSecond();
	bool IsSecondSet();
	PropertyValue GetThird();
	bool IsThirdSet();
	PropertyRange GetTopRange();
	PropertyRange GetMiddleRange();
	PropertyRange GetBottomRange();
}
