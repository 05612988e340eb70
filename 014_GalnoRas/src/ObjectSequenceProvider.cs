/*
 * Returns a new ObjectSequenceEnumerator created with -2 that holds the given settings in gwm.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;


#nullable enable
internal static partial class ObjectSequenceProvider
{
	public static IEnumerable<ConversionHandler> GetPageDescriptions(ConverterSettings settings)
	{
		return new ObjectSequenceEnumerator(-2)
		{
			gwm = settings
		};
	}
}
