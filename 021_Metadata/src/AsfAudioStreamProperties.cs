using GalnoRas.Metadata.Formats.Video;

#region Class AsfAudioStreamProperties

internal sealed class AsfAudioStreamProperties : AsfStreamPropertiesBase
{
	public override AsfStreamType StreamType
	{
		get { return AsfStreamType.Audio; }
	}

	public ushort FormatTag { get; private set; }

	public ushort ChannelCount { get; private set; }

	public uint SampleRate { get; private set; }

	public uint BytesPerSecond { get; private set; }

	public ushort BlockAlignment { get; private set; }

	public ushort BitsPerSample { get; private set; }

	public ushort CodecDataLength { get; private set; }

	public byte[] CodecData { get; private set; }

	/// <summary>
	/// Reads fields in fixed layout order, consuming 2+2+4+4+2+2+2 = 18 bytes plus the codec data. Reordering these
	/// reads would shift every later field. Byte order comes from the reader.
	/// </summary>
	public static AsfAudioStreamProperties Read(BinaryStreamReader reader)
	{
		AsfAudioStreamProperties properties = new AsfAudioStreamProperties();
		properties.FormatTag = reader.ReadUInt16();
		properties.ChannelCount = reader.ReadUInt16();
		properties.SampleRate = reader.ReadUInt32();
		properties.BytesPerSecond = reader.ReadUInt32();
		properties.BlockAlignment = reader.ReadUInt16();
		properties.BitsPerSample = reader.ReadUInt16();
		properties.CodecDataLength = reader.ReadUInt16();
		properties.CodecData = reader.ReadBytes(properties.CodecDataLength);
		return properties;
	}
}

#endregion // Class AsfAudioStreamProperties
