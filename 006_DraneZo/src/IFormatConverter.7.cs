/*
 * Converts an object to a target Type under an IFormatProvider, either directly or through a Try
 * variant that reports success as a bool and passes the result out.
 */
using System;

internal interface IFormatConverter
{
	object Convert(object value, Type type, IFormatProvider provider);

	bool TryConvert(object value, Type type, IFormatProvider provider, out object result);
}
