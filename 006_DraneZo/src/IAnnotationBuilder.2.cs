/// <summary>
/// Builds a CssState from an AtomHolder, optionally with a log sink and extra context.
/// </summary>
internal interface IAnnotationBuilder
{
	CssState Build(AtomHolder p0);

	CssState Build(AtomHolder p0, LogSink p1);

	CssState Build(qqm p0, string p1, AtomHolder p2, LogSink p3);
}
