/*
 * Metadata entry that holds an integer value, marked with the HasValue flag.
 */
using GalnoRas.Metadata.Common;

internal sealed class ValueEntry : MetadataEntryBase
{
	public ValueEntry(int tagId, int tagType, string tagName, byte[] data, int value)
		: base(tagId, tagType, tagName, data, BlockFlags.HasValue)
	{
		propertyValue = new PropertyValue(value);
	}
}
