/// <summary>
/// Enumerates tag kinds as fixed int values. A member with no initializer takes the previous value
/// plus one, so each numbered run, such as AtoB0Tag to AtoB2Tag, occupies consecutive values. Each
/// color's colorant and matrix-column members share one value and act as aliases.
/// </summary>
internal enum IccTagKind
{
    AtoB0Tag = 1093812784,
    /// <summary>
    /// AtoB1Tag is AtoB0Tag plus one and AtoB2Tag is plus two; inserting a member here would shift
    /// both.
    /// </summary>
    AtoB1Tag,
    AtoB2Tag,
    BlueColorantTag = 1649957210,
    /// <summary>
    /// BlueMatrixColumnTag equals BlueColorantTag, as the green and red pairs also do. A switch
    /// cannot have case labels for both names, and Enum.ToString on that value yields only one of
    /// them.
    /// </summary>
    BlueMatrixColumnTag = 1649957210,
    BlueTrcTag = 1649693251,
    BtoA0Tag = 1110589744,
    BtoA1Tag,
    BtoA2Tag,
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
    DtoB1Tag,
    DtoB2Tag,
    DtoB3Tag,
    /// <summary>
    /// BtoD0Tag sets a fresh value, and BtoD1Tag through BtoD3Tag follow it by one each.
    /// </summary>
    BtoD0Tag = 1110590512,
    BtoD1Tag,
    BtoD2Tag,
    BtoD3Tag,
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
    Preview1Tag,
    Preview2Tag,
    PrintConditionTag = 1886675822,
    ProfileDescriptionTag = 1684370275,
    ProfileSequenceDescTag = 1886610801,
    ProfileSequceIdTag = 1886611812,
    Ps2Crd0Tag = 1886610480,
    Ps2Crd1Tag,
    Ps2Crd2Tag,
    Ps2Crd3Tag,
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
