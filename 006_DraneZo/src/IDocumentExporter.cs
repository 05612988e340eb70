/// <summary>
/// Turns a CanvasElement2 into bytes, an object, a BinaryBlob or a string; the last two also take a
/// type string and a double quality.
/// </summary>
internal interface IDocumentExporter

{

	public abstract byte[] Serialize(CanvasElement2 canvas);

	public abstract object ReadValue(CanvasElement2 canvas);

	public abstract BinaryBlob ParseStyle(CanvasElement2 canvas, string type, double quality);

	public abstract string FormatValue(CanvasElement2 canvas, string type, double quality);
}
