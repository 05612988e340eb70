/// <summary>
/// Reports whether it is available and builds int matrices for text, given a script and a language
/// and optionally flags.
/// </summary>
internal interface IMatrixSource
{
	bool IsAvailable();
	int[][] GetMatrix(ICharSequence text, string script, string language, int flags);
	int[][] GetMatrix(ICharSequence text, string script, string language);
}
