/// <summary>
/// Maps one PdfObject to another PdfObject through a single Transform call.
/// </summary>
internal interface IExpressionTransform
{
	PdfObject Transform(PdfObject value);
}
