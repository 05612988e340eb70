/// <summary>
/// Writes a drawing node to a byte writer using the given save options.
/// </summary>
internal interface IDocumentWriter2
{
	void Write(IByteWriter writer, IDrawingNode node, DraneZo.SaveOptions options);
}
