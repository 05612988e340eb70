/*
 * Checks whether a Type is handled, reads a value of that Type from an IResolveContext, and writes
 * one to an fgo writer.
 */
using System;

internal interface IValueConverter
{
	bool CanConvert(Type type);

	object ConvertFrom(IResolveContext context, Type type);

	void ConvertTo(fgo writer, object value, Type type);
}
