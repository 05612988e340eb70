/*
 * Serialize has the record write itself through a BinaryWriter into a new memory stream and
 * returns the bytes. CreateDefaultHeader builds a PageRecord with four all-zero BorderSpec2 values
 * and a PackedOptions with category 3.
 */
using System.IO;

internal sealed class SerializationHelper
{
	private int version = 1;

	internal byte[] Serialize(BinaryRecord10 record)
	{
		MemoryStream memoryStream = new MemoryStream();
		record.__nc8fb41e595cffe61f801d7f9(new BinaryWriter(memoryStream));
		memoryStream.Flush();
		return memoryStream.ToArray();
	}

	public PageRecord CreateDefaultHeader(Channel channel)
	{
		PageRecord pageRecord = new PageRecord();
		pageRecord.SetTertiary(new BorderSpec2(0, 0, 0, 0, false, false));
		pageRecord.SetPrimary(new BorderSpec2(0, 0, 0, 0, false, false));
		pageRecord.SetSecondary(new BorderSpec2(0, 0, 0, 0, false, false));
		pageRecord.SetFooter(new BorderSpec2(0, 0, 0, 0, false, false));
		pageRecord.SetHeader(new PackedOptions(0, (PackedOptions.RecordKind)0, (PackedOptions.RecordLevel)0, (PackedOptions.RecordPhase)0, (PackedOptions.RecordCategory)3, false, false, false));
		// The converted channel value is cast to short, so results outside the short range wrap.
		pageRecord.SetFlags((short)UnitConversion.PointsToRoundedTwips(channel.GetValue()));
		return pageRecord;
	}
}
