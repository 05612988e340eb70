/// <summary>
/// Color profile tag signatures held as int values. Numbered series are consecutive, so AtoB0Tag
/// plus 2 equals AtoB2Tag, and the same step holds for the BtoA, DtoB, BtoD, Preview and Ps2Crd
/// series. Three pairs share one value each: the Blue, Green and Red Colorant and MatrixColumn
/// tags. A switch cannot list both members of such a pair as separate cases, and turning the value
/// back into a name yields only one of them. Casting an int read from data gives an IccTag even for
/// unlisted values, so use Enum.IsDefined where that matters.
/// </summary>
enum IccTag
{
	AtoB0Tag = 1093812784,
	AtoB1Tag = 1093812785,
	AtoB2Tag = 1093812786,
	BlueColorantTag = 1649957210,
	BlueMatrixColumnTag = 1649957210,
	BlueTrcTag = 1649693251,
	BtoA0Tag = 1110589744,
	BtoA1Tag = 1110589745,
	BtoA2Tag = 1110589746,
	CalibrationDateTimeTag = 1667329140,
	CharTargetTag = 1952543335,
	ChromaticAdaptationTag = 1667785060,
	ChromaticityTag = 1667789421,
	ColorantOrderTag = 1668051567,
	ColorantTableTag = 1668051572,
	ColorantTableOutTag = 1668050804,
	ColorimetricIntentImageStateTag = 1667852659,
	CopyrightTag = 1668313716,
	CrdInfoTag = 1668441193,
	DataTag = 1684108385,
	DateTimeTag = 1685350765,
	DeviceMfgDescTag = 1684893284,
	DeviceModelDescTag = 1684890724,
	DeviceSettingsTag = 1684371059,
	DtoB0Tag = 1144144432,
	DtoB1Tag = 1144144433,
	DtoB2Tag = 1144144434,
	DtoB3Tag = 1144144435,
	BtoD0Tag = 1110590512,
	BtoD1Tag = 1110590513,
	BtoD2Tag = 1110590514,
	BtoD3Tag = 1110590515,
	GamutTag = 1734438260,
	GrayTrcTag = 1800688195,
	GreenColorantTag = 1733843290,
	GreenMatrixColumnTag = 1733843290,
	GreenTrcTag = 1733579331,
	LuminanceTag = 1819635049,
	MeasurementTag = 1835360627,
	MediaBlackPointTag = 1651208308,
	MediaWhitePointTag = 2004119668,
	NamedColor2Tag = 1852009522,
	OutputResponseTag = 1919251312,
	PerceptualRenderingIntentGamutTag = 1919510320,
	Preview0Tag = 1886545200,
	Preview1Tag = 1886545201,
	Preview2Tag = 1886545202,
	PrintConditionTag = 1886675822,
	ProfileDescriptionTag = 1684370275,
	ProfileSequenceDescTag = 1886610801,
	ProfileSequceIdTag = 1886611812,
	Ps2Crd0Tag = 1886610480,
	Ps2Crd1Tag = 1886610481,
	Ps2Crd2Tag = 1886610482,
	Ps2Crd3Tag = 1886610483,
	Ps2CsaTag = 1886597747,
	Ps2RenderingIntentTag = 1886597737,
	RedColorantTag = 1918392666,
	RedMatrixColumnTag = 1918392666,
	RedTrcTag = 1918128707,
	SaturationRenderingIntentGamutTag = 1919510322,
	ScreeningDescTag = 1935897188,
	ScreeningTag = 1935897198,
	TechnologyTag = 1952801640,
	UcrBgTag = 1650877472,
	ViewingCondDescTag = 1987405156,
	ViewingConditionsTag = 1986618743
}
