/// <summary>
/// Try-pattern resolution into bed values, with out, ref-update and object-keyed variants plus a
/// resolved check.
/// </summary>
internal interface IFontResolver
{bool TryResolve(zfd p0, ugb p1, out bed p2);
	bool TryUpdate(zfd p0, ugb p1, ref bed p2);
	bool TryResolveObject(zfd p0, object p1, out bed p2);
	bool IsResolved(bed p0);
}
