/*
 * Assigns an object, together with its Type, through an IElementAcceptor.
 */
using System;

namespace DraneZo
{
	internal interface IValueSetter
	{
		void Assign(IElementAcceptor p0, object p1, Type p2);
	}
}
