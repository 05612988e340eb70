/*
 * Checks whether a Type can be converted, converts from a tbd, and writes a value back through an
 * IEventSink.
 */
using System;

internal interface ITypeConverter
{
	bool CanConvert(Type p0);

	object Convert(tbd p0, Type p1);

	void ConvertBack(IEventSink p0, object p1, Type p2);
}
