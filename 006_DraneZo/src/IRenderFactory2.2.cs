/// <summary>
/// Factory that builds a line sink for path data, a result provider, an encoding provider and a khc
/// handler from their sources and options.
/// </summary>
internal interface IRenderFactory2
{
	ILineSink CreateLineSink(IPathData path);

	IResultProvider CreateResultProvider(pch source, aadt options);

	IEncodingProvider CreateEncodingProvider(pch source);

	khc CreateHandler(dgv source, vzq options);
}
