/// <summary>
/// Compiles a parts provider into a FontFile2.
/// </summary>
internal interface IPatternCompiler
{
	FontFile2 Compile(IPartsProvider parts);
}
