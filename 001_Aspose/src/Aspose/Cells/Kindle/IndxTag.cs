/*
 * Pairs a tag id byte with its array of unsigned values.
 */
namespace Aspose.Cells.Kindle
{
	internal class IndxTag
	{
		public byte TagId;

		public uint[] Values;

		public IndxTag(byte tagId, uint[] values)
		{
			TagId = tagId;
			Values = values;
		}
	}
}
