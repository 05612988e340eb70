/// <summary>
/// Holds an optional font-name node, taken by ApplyAttribute only when its link is
/// PclParameter.FontName. Accept passes the node's string to RemoveEntry on the context's image,
/// and does nothing while the node is null. WriteTo writes the node, then byte 85, the value GetKey
/// turns into hex.
/// </summary>
internal sealed class FontNameProperty : GraphicsObjectBase
{
	private NodeBinding2 fontName;

	public override void Accept(IGraphicsContext3 o)
	{
		if (fontName != null)
		{
			string text = GraphicsObjectBase.GetStringValue(fontName);
			((ChunkAssembler)(object)o.GetImage()).RemoveEntry(text);
		}
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(85);
	}

	public override void WriteTo(CompactBinaryWriter cso)
	{
		GraphicsObjectBase.WriteAttribute(fontName, cso);
		cso.WriteByte(85);
	}

	protected internal override void ApplyAttribute(NodeBinding2 document)
	{
		if (document.GetLink() == PclParameter.FontName)
		{
			fontName = document;
		}
	}

	public NodeBinding2 GetFontName()
	{
		return fontName;
	}

	public void SetFontName(NodeBinding2 value)
	{
		fontName = value;
	}
}
