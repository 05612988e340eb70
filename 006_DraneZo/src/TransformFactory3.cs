/// <summary>
/// Gets an identity matrix builder from the canvas context, then passes the document's current
/// translate to CurveTo and its current scale to LineTo.
/// </summary>
internal sealed class TransformFactory3 : IPrinter
{
	public IPathBuilder4 Print(IResourceSession session, Canvas canvas)
	{
		Document7 document = (Document7)canvas.GetElement();
		IPathBuilder4 matrix = ((IGraphicsFactory)canvas.GetContext()).SetMatrix(1f, 0f, 0f, 1f, 0f, 0f);
		matrix.CurveTo(document.CurrentTranslate.X, document.CurrentTranslate.Y);
		matrix.LineTo(document.CurrentScale, document.CurrentScale);
		return matrix;
	}
}
