/*
 * A binary record holding a 16-bit value followed by a nested serializable state. ReadState and
 * WriteState use the same order, which must stay in step for data to read back correctly.
 */
using System.IO;

internal sealed class FooterSection : RecordBase
{
	private ushort viewBoxlink;
	private SerializableState rd = new SerializableState();

	public FooterSection()
	{
	}

	protected override void ReadState(BinaryReader INREFbinaryReader)
	{
		viewBoxlink = INREFbinaryReader.ReadUInt16();
		rd.Load(INREFbinaryReader);
	}

	protected override void WriteState(BinaryWriter inObject)
	{
		inObject.Write(viewBoxlink);
		rd.Save(inObject);
	}
}
