/// <summary>
/// Resolves sources, compiles and evaluates a FontNameParser's input, and creates runners for a
/// font.
/// </summary>
internal interface ICompiler
{
    ICanvasSource Resolve(afv source);
    swy Compile(FontNameParser parser, deg options);
    aaic Evaluate(FontNameParser parser);
    IRunnable CreateRunner(cwa context, FontEntry font);
}
