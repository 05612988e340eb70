/// <summary>
/// Entry whose reading only moves the reader to two bytes past the stored version value, and seeks
/// only when it is not already there.
/// </summary>
internal sealed class OffsetPatch : Entry
{
	internal override string GetLabel()
	{
		return StringDecoder.GetString(1905190850);
	}

    private ushort reserved;

    internal override void ReadFrom(BinaryFontReader data)
	{
	    long pos = data.GetPosition();
	    if (pos != (long) (this.version + 2 & 0xFFFFFFFF))
	    {
	        data.SeekTo(this.version + 2 & 0xFFFFFFFF);
	    }
	}
}
