/// <summary>
/// Abstract base that keeps encoding data and its parent's font file; subclasses create one Glyph
/// per index.
/// </summary>
internal abstract class PathBuilderBase
{
	public PathBuilderBase(EncodingData data)
	{
		this.element = data;
		this.documentContext = (FontFile2)data.GetParent().GetFontFile();
	}

	public abstract Glyph CreateNode(int index);

	public virtual bool IsSupported()
	{
		return true;
	}

	protected EncodingData element;

	protected FontFile2 documentContext;
}
