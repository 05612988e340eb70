/*
 * Holds one shared specific CultureInfo, created from a looked-up culture name when the class is
 * first used.
 */
using System.Globalization;

internal sealed class CultureHolder
{
	internal static void Process(Document8 document, ParagraphWriter writer, LengthPrefixedBlock block, PackageWriter package)
	{
	}

	internal static CultureInfo Culture = CultureInfo.CreateSpecificCulture(StringTable5.Lookup(-844749351));
}
