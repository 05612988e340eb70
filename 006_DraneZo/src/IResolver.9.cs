/// <summary>
/// Eight Build overloads, each returning a jzn. Each takes a byb and one of mam, zlm, laq or cyu,
/// paired with either a string or an IStreamOpener2.
/// </summary>
internal interface IResolver
{
	jzn Build(byb p0, mam p1, string p2);

	jzn Build(byb p0, mam p1, IStreamOpener2 p2);

	jzn Build(byb p0, zlm p1, string p2);

	jzn Build(byb p0, zlm p1, IStreamOpener2 p2);

	jzn Build(byb p0, laq p1, string p2);

	jzn Build(byb p0, laq p1, IStreamOpener2 p2);

	jzn Build(byb p0, cyu p1, string p2);

	jzn Build(byb p0, cyu p1, IStreamOpener2 p2);
}
