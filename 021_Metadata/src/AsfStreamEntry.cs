/*
 * Holds one ASF stream: a type fixed by the constructor and returned by the StreamType override,
 * and a byte payload that stays null until set.
 */
using GalnoRas.Metadata.Formats.Video;

internal sealed class AsfStreamEntry : AsfStreamPropertiesBase
{
	public AsfStreamEntry(AsfStreamType streamType)
	{
		this.streamType = streamType;
	}

	public override AsfStreamType StreamType()
	{
		return this.streamType;
	}

	public byte[] Payload()
	{
		return this.payload;
	}

	/// <summary>
	/// Keeps the caller's array reference rather than a copy, so later changes to that array show
	/// through Payload().
	/// </summary>
	public void Payload(byte[] value)
	{
		this.payload = value;
	}

	private readonly AsfStreamType streamType;

	private byte[] payload;
}
