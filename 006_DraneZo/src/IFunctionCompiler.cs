/// <summary>
/// Compiles input and output ProcessResult values into a GlyphBase.
/// </summary>
internal interface IFunctionCompiler
{
    GlyphBase Compile(ProcessResult[] inputs, ProcessResult output);
}
