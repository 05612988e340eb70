/*
 * Maps a ConversionInput to a ColorValue6, through either a default path or the regular one.
 */
using System;

internal interface IConverter4
{
	ColorValue6 ConvertDefault(ConversionInput p0);

	ColorValue6 Convert(ConversionInput p0);
}
