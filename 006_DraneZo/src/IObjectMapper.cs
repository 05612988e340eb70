/// <summary>
/// Maps several input types to outputs. Three different inputs all produce gxz, and GetDefaults
/// returns an ult.
/// </summary>
internal interface IObjectMapper
{
	gxz Map(oww source);

	gxz MapFromZty(zty source);

	gxz MapFromWex(wex source);

	INamedOptions MapToOptions(mnj source);

	ypd MapToRegion(xye source);

	knx MapToBrush(StyleBase style);

	abjx MapToPattern(gkf source);

	ult GetDefaults();
}
