/// <summary>
/// Colour-profile tag codes, each a 32-bit value. The hex comment repeats the decimal value. Every
/// value fits in a positive int, so the default int underlying type holds them.
/// </summary>
internal enum IccTagType
{
  AtoB0Tag = 1093812784, // 0x41324230
  AtoB1Tag = 1093812785, // 0x41324231
  AtoB2Tag = 1093812786, // 0x41324232
  BlueColorantTag = 1649957210, // 0x6258595A
  /// <summary>
  /// This has the same value as BlueColorantTag. Enum.GetName and ToString may return either name,
  /// and a switch cannot list both as separate cases.
  /// </summary>
  BlueMatrixColumnTag = 1649957210, // 0x6258595A
  BlueTrcTag = 1649693251, // 0x62545243
  BtoA0Tag = 1110589744, // 0x42324130
  BtoA1Tag = 1110589745, // 0x42324131
  BtoA2Tag = 1110589746, // 0x42324132
  CalibrationDateTimeTag = 1667329140, // 0x63616C74
  CharTargetTag = 1952543335, // 0x74617267
  ChromaticAdaptationTag = 1667785060, // 0x63686164
  ChromaticityTag = 1667789421, // 0x6368726D
  ColorantOrderTag = 1668051567, // 0x636C726F
  ColorantTableTag = 1668051572, // 0x636C7274
  ColorantTableOutTag = 1668050804, // 0x636C6F74
  ColorimetricIntentImageStateTag = 1667852659, // 0x63696973
  CopyrightTag = 1668313716, // 0x63707274
  CrdInfoTag = 1668441193, // 0x63726469
  DataTag = 1684108385, // 0x64617461
  DateTimeTag = 1685350765, // 0x6474696D
  DeviceMfgDescTag = 1684893284, // 0x646D6E64
  DeviceModelDescTag = 1684890724, // 0x646D6464
  DeviceSettingsTag = 1684371059, // 0x64657673
  DtoB0Tag = 1144144432, // 0x44324230
  DtoB1Tag = 1144144433, // 0x44324231
  DtoB2Tag = 1144144434, // 0x44324232
  DtoB3Tag = 1144144435, // 0x44324233
  BtoD0Tag = 1110590512, // 0x42324430
  BtoD1Tag = 1110590513, // 0x42324431
  BtoD2Tag = 1110590514, // 0x42324432
  BtoD3Tag = 1110590515, // 0x42324433
  GamutTag = 1734438260, // 0x67616D74
  GrayTrcTag = 1800688195, // 0x6B545243
  GreenColorantTag = 1733843290, // 0x6758595A
  /// <summary>
  /// This shares its value with GreenColorantTag, so the same naming and switch limits apply.
  /// </summary>
  GreenMatrixColumnTag = 1733843290, // 0x6758595A
  GreenTrcTag = 1733579331, // 0x67545243
  LuminanceTag = 1819635049, // 0x6C756D69
  MeasurementTag = 1835360627, // 0x6D656173
  MediaBlackPointTag = 1651208308, // 0x626B7074
  MediaWhitePointTag = 2004119668, // 0x77747074
  NamedColor2Tag = 1852009522, // 0x6E636C32
  OutputResponseTag = 1919251312, // 0x72657370
  PerceptualRenderingIntentGamutTag = 1919510320, // 0x72696730
  Preview0Tag = 1886545200, // 0x70726530
  Preview1Tag = 1886545201, // 0x70726531
  Preview2Tag = 1886545202, // 0x70726532
  PrintConditionTag = 1886675822, // 0x7074636E
  ProfileDescriptionTag = 1684370275, // 0x64657363
  ProfileSequenceDescTag = 1886610801, // 0x70736571
  ProfileSequceIdTag = 1886611812, // 0x70736964
  Ps2Crd0Tag = 1886610480, // 0x70736430
  Ps2Crd1Tag = 1886610481, // 0x70736431
  Ps2Crd2Tag = 1886610482, // 0x70736432
  Ps2Crd3Tag = 1886610483, // 0x70736433
  Ps2CsaTag = 1886597747, // 0x70733273
  Ps2RenderingIntentTag = 1886597737, // 0x70733269
  RedColorantTag = 1918392666, // 0x7258595A
  /// <summary>
  /// This shares its value with RedColorantTag, so the same naming and switch limits apply.
  /// </summary>
  RedMatrixColumnTag = 1918392666, // 0x7258595A
  RedTrcTag = 1918128707, // 0x72545243
  SaturationRenderingIntentGamutTag = 1919510322, // 0x72696732
  ScreeningDescTag = 1935897188, // 0x73637264
  ScreeningTag = 1935897198, // 0x7363726E
  TechnologyTag = 1952801640, // 0x74656368
  UcrBgTag = 1650877472, // 0x62666420
  ViewingCondDescTag = 1987405156, // 0x76756564
  ViewingConditionsTag = 1986618743, // 0x76696577
}
