/// <summary>
/// ICC tag signatures as int enum constants. Every value is below 0x80000000, so all of them are
/// positive. Three pairs share a value: BlueColorantTag with BlueMatrixColumnTag, GreenColorantTag
/// with GreenMatrixColumnTag, and RedColorantTag with RedMatrixColumnTag. Each pair compares equal,
/// so a switch cannot have a case label for both names. Enum.ToString or Enum.GetName on such a
/// value may return either name. Code that looks up a tag by name can therefore see a different
/// name from the one that was written. Adding a member with an existing value creates the same
/// ambiguity.
/// </summary>
internal enum IccTagSignature : int
{

	AtoB0Tag = 0x41324230,

	AtoB1Tag = 0x41324231,

	AtoB2Tag = 0x41324232,

	BlueColorantTag = 0x6258595A,

	BlueMatrixColumnTag = 0x6258595A,

	BlueTrcTag = 0x62545243,

	BtoA0Tag = 0x42324130,

	BtoA1Tag = 0x42324131,

	BtoA2Tag = 0x42324132,

	CalibrationDateTimeTag = 0x63616C74,

	CharTargetTag = 0x74617267,

	ChromaticAdaptationTag = 0x63686164,

	ChromaticityTag = 0x6368726D,

	ColorantOrderTag = 0x636C726F,

	ColorantTableTag = 0x636C7274,

	ColorantTableOutTag = 0x636C6F74,

	ColorimetricIntentImageStateTag = 0x63696973,

	CopyrightTag = 0x63707274,

	CrdInfoTag = 0x63726469,

	DataTag = 0x64617461,

	DateTimeTag = 0x6474696D,

	DeviceMfgDescTag = 0x646D6E64,

	DeviceModelDescTag = 0x646D6464,

	DeviceSettingsTag = 0x64657673,

	DtoB0Tag = 0x44324230,

	DtoB1Tag = 0x44324231,

	DtoB2Tag = 0x44324232,

	DtoB3Tag = 0x44324233,

	BtoD0Tag = 0x42324430,

	BtoD1Tag = 0x42324431,

	BtoD2Tag = 0x42324432,

	BtoD3Tag = 0x42324433,

	GamutTag = 0x67616D74,

	GrayTrcTag = 0x6B545243,

	GreenColorantTag = 0x6758595A,

	GreenMatrixColumnTag = 0x6758595A,

	GreenTrcTag = 0x67545243,

	LuminanceTag = 0x6C756D69,

	MeasurementTag = 0x6D656173,

	MediaBlackPointTag = 0x626B7074,

	MediaWhitePointTag = 0x77747074,

	NamedColor2Tag = 0x6E636C32,

	OutputResponseTag = 0x72657370,

	PerceptualRenderingIntentGamutTag = 0x72696730,

	Preview0Tag = 0x70726530,

	Preview1Tag = 0x70726531,

	Preview2Tag = 0x70726532,

	PrintConditionTag = 0x7074636E,

	ProfileDescriptionTag = 0x64657363,

	ProfileSequenceDescTag = 0x70736571,

	ProfileSequceIdTag = 0x70736964,

	Ps2Crd0Tag = 0x70736430,

	Ps2Crd1Tag = 0x70736431,

	Ps2Crd2Tag = 0x70736432,

	Ps2Crd3Tag = 0x70736433,

	Ps2CsaTag = 0x70733273,

	Ps2RenderingIntentTag = 0x70733269,

	RedColorantTag = 0x7258595A,

	RedMatrixColumnTag = 0x7258595A,

	RedTrcTag = 0x72545243,

	SaturationRenderingIntentGamutTag = 0x72696732,

	ScreeningDescTag = 0x73637264,

	ScreeningTag = 0x7363726E,

	TechnologyTag = 0x74656368,

	UcrBgTag = 0x62666420,

	ViewingCondDescTag = 0x76756564,

	ViewingConditionsTag = 0x76696577,
}
