/// <summary>
/// Loads a document from a file path or a stream and returns a renderable reader.
/// </summary>
internal interface IDocumentLoader2
{
IRenderable GetReader();
void Load(string file);
void Load(System.IO.Stream stream);
} // END interface
