/// <summary>
/// Represents 'ID3V2' audio format frame.
/// </summary>
/// <remarks>http://id3.org/id3v2.4.0-frames</remarks>
internal abstract class Id3V2FrameBase : FrameBase
{
	#region Fields

	protected readonly byte[] data;

	protected readonly BinaryStreamCodec source;

	#region Methods

	/// <summary>
	/// Each concrete frame type implements this to produce its own tag frame.
	/// </summary>
	public abstract GalnoRas.Metadata.Formats.Audio.ID3V2TagFrame CreateFrame();

	#endregion

	#endregion

	#region Constructors

	/// <summary>
	/// Both arguments are checked for null before either field is set, so derived frames always see
	/// non-null data and source.
	/// </summary>
	protected Id3V2FrameBase(BinaryStreamCodec source, byte[] data)
	{
		ArgumentGuard.ThrowIfNull(source, StringTable.GetTagName(-510280985));
		ArgumentGuard.ThrowIfNull(data, StringTable.GetTagName(-510281063));
		this.source = source;
		this.data = data;
	}

	#endregion
}
