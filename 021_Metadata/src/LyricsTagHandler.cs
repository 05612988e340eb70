/*
 * Connects the base accessor's tag lifecycle to an IAudioPackageHandler. Loading reads
 * handler.Package and saving assigns it back.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Audio;

/// <summary>
/// Handler for Lyrics tags.
/// </summary>
internal sealed class LyricsTagHandler : MetadataAccessorBase<LyricsTag>
{
	private readonly IAudioPackageHandler handler;

	/// <inheritdoc />
	public LyricsTagHandler(MetadataType type, IAudioPackageHandler handler)
		: base(type, handler)
	{
		this.handler = handler;
	}

	/// <inheritdoc />
	protected override bool IsInitialized()
	{
		// Initialization state comes from the handler.
		return handler.IsInitialized();
	}

	/// <inheritdoc />
	protected override void ReleaseTag()
	{
		// Releasing the tag is done by resetting the handler.
		handler.Reset();
	}

	/// <inheritdoc />
	protected override LyricsTag LoadTag()
	{
		return handler.Package;
	}

	/// <inheritdoc />
	protected override void SaveTag(LyricsTag tag)
	{
		handler.Package = tag;
	}

	/// <inheritdoc />
	protected override LyricsTag CreateTag()
	{
		// Supplies a fresh, empty LyricsTag when the base class needs a new tag.
		return new LyricsTag();
	}
}
