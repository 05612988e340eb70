/// <summary>
/// Returns a matrix and its inverse, both as IDocumentNode2 values.
/// </summary>
internal interface IMatrixSource
{
	IDocumentNode2 GetMatrix();

	IDocumentNode2 GetInverseMatrix();
}
