/// <summary>
/// A script step that fills Samples with futi + 1 entries, where futi comes from one looked-up
/// record and Mode from another; for example, futi 3 gives 4 entries. Mode 1 stores one
/// BinaryReader2 value as is, while any other mode stores the other value doubled. ToString lists
/// every entry and inserts a separator before indices 0, 16, 32 and so on.
/// </summary>
internal sealed class LocationTable : ScriptStep
{
	[global::System.Runtime.CompilerServices.SpecialName]
	public override string __ne961bedff80318a39f56d429()
	{
		return StringDecoder2.GetString(1580594200);
	}

	public override void Perform()
	{
		short mode = ((BoundsRecord)this.Lookup(StringDecoder2.GetString(1580594623))).Mode;
		int count = ((RecordHeader9)this.Lookup(StringDecoder2.GetString(1580594270))).futi + 1;
		this.Samples = new long[count];
		for (int i = 0; i < count; i++)
		{
			this.Samples[i] = (long)((mode == 1) ? BinaryReader2.__nd2d8c76608b7770106e2808c() : (BinaryReader2.__nb244ee932f79ddd96ef55f5e() * 2));
		}
	}

	public override string ToString()
	{
		string text = base.ToString();
		for (int i = 0; i < this.Samples.Length; i++)
		{
			if ((i & 15) == 0)
			{
				text += StringDecoder2.GetString(1580210685);
			}

			text = text + this.Samples[i] + StringDecoder2.GetString(1580706615);
		}

		return text;
	}

	public long[] Samples;

}
