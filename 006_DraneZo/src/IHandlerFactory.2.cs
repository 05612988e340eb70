/// <summary>
/// Factory of egg objects with twelve overloads. The first argument is a qwf or a tve, the second a
/// tpi, aaas, wcy or cgp, and the third a string or an IResourceStore. An IResourceStore is
/// accepted only together with a tve.
/// </summary>
interface IHandlerFactory
{
	egg Create(qwf p0, tpi p1, string p2);

	egg Create(tve p0, tpi p1, string p2);

	egg Create(tve p0, tpi p1, IResourceStore p2);

	egg Create(qwf p0, aaas p1, string p2);

	egg Create(tve p0, aaas p1, string p2);

	egg Create(tve p0, aaas p1, IResourceStore p2);

	egg Create(qwf p0, wcy p1, string p2);

	egg Create(tve p0, wcy p1, string p2);

	egg Create(tve p0, wcy p1, IResourceStore p2);

	egg Create(qwf p0, cgp p1, string p2);

	egg Create(tve p0, cgp p1, string p2);

	egg Create(tve p0, cgp p1, IResourceStore p2);
}
