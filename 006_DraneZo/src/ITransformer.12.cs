/// <summary>
/// Maps one MatrixSurrogate to another.
/// </summary>
internal interface ITransformer
{
	MatrixSurrogate Transform(MatrixSurrogate matrix);
}
