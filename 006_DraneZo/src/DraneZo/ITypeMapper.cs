/*
 * Maps a Type, given an accompanying object, to another Type.
 */
using System;

namespace DraneZo
{
	internal interface ITypeMapper
	{
		Type MapType(Type p0, object p1);
	}
}
