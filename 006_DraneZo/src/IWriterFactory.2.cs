using System.IO;

/// <summary>
/// Creates a content writer from a render state and a text writer.
/// </summary>
internal interface IWriterFactory
{
	ContentWriter Create(RenderState state, TextWriter writer);
}
