/*
 * Numbering starts at 1: Normal 1, SmallCaps 2, so a default 0 names no member.
 */
namespace Aspose.Drawing.Aspose.Foundation6030546
{
	internal enum FontCapitals
	{
        Normal = 1,
		SmallCaps,
	}
}
