/// <summary>
/// Builds an mvb inside a wvz document from one of four source types; each source type has two
/// overloads, one keyed by a string name and one configured through kzq options.
/// </summary>
internal interface IAnnotationFactory
{
	mvb Create(wvz document, tqq source, string name);

	mvb Create(wvz document, tqq source, kzq options);

	mvb Create(wvz document, cok source, string name);

	mvb Create(wvz document, cok source, kzq options);

	mvb Create(wvz document, apm source, string name);

	mvb Create(wvz document, apm source, kzq options);

	mvb Create(wvz document, twy source, string name);

	mvb Create(wvz document, twy source, kzq options);
}
