using System.IO;

internal sealed class OptionalChildRecord : RecordBase
{
	private bool flag;

	private hst child;

	internal bool GetFlag()
	{
		return flag;
	}

	internal void SetFlag(bool value)
	{
		flag = value;
	}

	internal hst GetChild()
	{
		return child;
	}

	internal void SetChild(hst value)
	{
		child = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		// Only the byte 1 reads as true. Writing stores 0 or 1.
		SetFlag(reader.ReadByte() == 1);
		if (ConfigBuilder.dkls(hst.cajg(), reader))
		{
			SetChild(new hst());
			GetChild().__ncc97784028a2a2ffc65b1930(reader);
		}
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		writer.Write((byte)(GetFlag() ? 1 : 0));
		// The child is written only when present. On read, ConfigBuilder.dkls decides whether one
		// follows.
		if (GetChild() != null)
		{
			GetChild().__ne615c8d6406eccdde53b4a9c(writer);
		}
	}
}
