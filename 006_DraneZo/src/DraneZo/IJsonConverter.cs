/*
 * Converter that reports which types it handles, reads objects from a DeserializeContext and
 * writes them to an IElementAcceptor.
 */
using System;

namespace DraneZo
{
	internal interface IJsonConverter
	{
		bool CanConvert(Type p0);

		object Read(DeserializeContext p0, Type p1);

		void Write(IElementAcceptor p0, object p1, Type p2);
	}
}
