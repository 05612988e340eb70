/// <summary>
/// Each value is an ICC tag signature: four ASCII bytes read as one big-endian number. For example,
/// 0x63707274 is 0x63 'c', 0x70 'p', 0x72 'r', 0x74 't', which reads as "cprt". The underlying type
/// is int, and every value here has a first byte below 0x80, so it stays positive. A signature
/// whose first byte is 0x80 or higher would not compile as written. Three pairs share one value:
/// BlueColorantTag and BlueMatrixColumnTag, GreenColorantTag and GreenMatrixColumnTag, and
/// RedColorantTag and RedMatrixColumnTag. Each pair is one enum value, so Enum.GetName and ToString
/// may return either name, Enum.GetValues yields the value twice, and a switch cannot list both
/// members as separate cases. The values are not contiguous, so a range check cannot tell whether a
/// raw number read from a profile is a member; use Enum.IsDefined.
/// </summary>
internal enum IccTagSignature
{
    /// <summary>AtoB0 Tag</summary>
    AtoB0Tag = 0x41324230, // AtoB0

    /// <summary>AtoB1 Tag</summary>
    AtoB1Tag = 0x41324231, // AtoB1

    /// <summary>AtoB2 Tag</summary>
    AtoB2Tag = 0x41324232, // AtoB2

    /// <summary>blue colorant Tag</summary>
    BlueColorantTag = 0x6258595A, // bXYZ

    /// <summary>blue matrix column tag</summary>
    BlueMatrixColumnTag = 0x6258595A, // bXYZ

    /// <summary>blue TRC tag</summary>
    BlueTrcTag = 0x62545243, // bTRC

    /// <summary>BtoA0 Tag</summary>
    BtoA0Tag = 0x42324130, // BtoA0

    /// <summary>BtoA1 Tag</summary>
    BtoA1Tag = 0x42324131, // BtoA1

    /// <summary>BtoA2 Tag</summary>
    BtoA2Tag = 0x42324132, // BtoA2

    /// <summary>calibration date and time tag</summary>
    CalibrationDateTimeTag = 0x63616C74, // calt

    /// <summary>char target</summary>
    CharTargetTag = 0x74617267, // targ

    /// <summary>chromatic adaptation transform tag</summary>
    ChromaticAdaptationTag = 0x63686164, // chad

    /// <summary>chromaticity tag</summary>
    ChromaticityTag = 0x6368726D, // chrm

    /// <summary>colorant order tag</summary>
    ColorantOrderTag = 0x636C726F, // clro

    /// <summary>colorant table tag</summary>
    ColorantTableTag = 0x636C7274, // clrt

    /// <summary>colorant table out tag</summary>
    ColorantTableOutTag = 0x636C6F74, // clot

    /// <summary>colorimetric intent image state tag</summary>
    ColorimetricIntentImageStateTag = 0x63696973, // ciis

    /// <summary>copyright tag</summary>
    CopyrightTag = 0x63707274, // cprt

    /// <summary>crd information tag</summary>
    CrdInfoTag = 0x63726469, // crdi

    /// <summary>Generic data tag</summary>
    DataTag = 0x64617461, // data

    /// <summary>Date and time tag</summary>
    DateTimeTag = 0x6474696D, // dtim

    /// <summary>device manufacturer description</summary>
    DeviceMfgDescTag = 0x646D6E64, // dmnd

    /// <summary>device model description</summary>
    DeviceModelDescTag = 0x646D6464, // dmdd

    /// <summary>device settings tag</summary>
    DeviceSettingsTag = 0x64657673, // devs

    /// <summary>DtoB0 Tag</summary>
    DtoB0Tag = 0x44324230, // DtoB0

    /// <summary>DtoB1 Tag</summary>
    DtoB1Tag = 0x44324231, // DtoB1

    /// <summary>DtoB2 Tag</summary>
    DtoB2Tag = 0x44324232, // DtoB2

    /// <summary>DtoB3 Tag</summary>
    DtoB3Tag = 0x44324233, // DtoB3

    /// <summary>BtoD0 Tag</summary>
    BtoD0Tag = 0x42324430, // B2D0

    /// <summary>BtoD1 Tag</summary>
    BtoD1Tag = 0x42324431, // B2D1

    /// <summary>BtoD2 Tag</summary>
    BtoD2Tag = 0x42324432, // B2D2

    /// <summary>BtoD3 Tag</summary>
    BtoD3Tag = 0x42324433, // B2D3

    /// <summary>gamut tag</summary>
    GamutTag = 0x67616D74, // gamt

    /// <summary>gray TRC tag</summary>
    GrayTrcTag = 0x6b545243, // kTRC

    /// <summary>green colorant tag</summary>
    GreenColorantTag = 0x6758595A, // gXYZ

    /// <summary>green matrix column</summary>
    GreenMatrixColumnTag = 0x6758595A, // gXYZ

    /// <summary>green TRC tag</summary>
    GreenTrcTag = 0x67545243, // gTRC

    /// <summary>luminance tag</summary>
    LuminanceTag = 0x6C756d69, // lumi

    /// <summary>measurement type tag</summary>
    MeasurementTag = 0x6D656173, // meas

    /// <summary>media black point tag</summary>
    MediaBlackPointTag = 0x626b7074, // bkpt

    /// <summary>media white point tag</summary>
    MediaWhitePointTag = 0x77747074, // wtpt

    /// <summary>named color 2 tag</summary>
    NamedColor2Tag = 0x6E636C32, // ncl2

    /// <summary>output response tag</summary>
    OutputResponseTag = 0x72657370, // resp

    /// <summary>perceptual rendering intent gamut tag</summary>
    PerceptualRenderingIntentGamutTag = 0x72696730, // rig0

    /// <summary>preview 0 tag</summary>
    Preview0Tag = 0x70726530, // pre0

    /// <summary>preview 1 tag</summary>
    Preview1Tag = 0x70726531, // pre1

    /// <summary>preview 2 tag</summary>
    Preview2Tag = 0x70726532, // pre2

    /// <summary>print condition tag</summary>
    PrintConditionTag = 0x7074636E, // ptcn

    /// <summary>profile description tag</summary>
    ProfileDescriptionTag = 0x64657363, // desc

    /// <summary>profile sequence description tag</summary>
    ProfileSequenceDescTag = 0x70736571, // pseq

    /// <summary>profile sequence identifier tag</summary>
    ProfileSequceIdTag = 0x70736964, // psid

    /// <summary>PostScript CRD 0 tag</summary>
    Ps2Crd0Tag = 0x70736430, // psd0

    /// <summary>PostScript CRD 1 tag</summary>
    Ps2Crd1Tag = 0x70736431, // psd1

    /// <summary>PostScript CRD 2 tag</summary>
    Ps2Crd2Tag = 0x70736432, // psd2

    /// <summary>PostScript CRD 3 tag</summary>
    Ps2Crd3Tag = 0x70736433, // psd3

    /// <summary>PostScript CSA tag</summary>
    Ps2CsaTag = 0x70733273, // ps2s

    /// <summary>PostScript rendering intent tag</summary>
    Ps2RenderingIntentTag = 0x70733269, // ps2i

    /// <summary>red colorant tag</summary>
    RedColorantTag = 0x7258595A, // rXYZ

    /// <summary>red matrix column tag</summary>
    RedMatrixColumnTag = 0x7258595A, // rXYZ

    /// <summary>red TRC tag</summary>
    RedTrcTag = 0x72545243, // rTRC

    /// <summary>saturation rendering intent gamut tag</summary>
    SaturationRenderingIntentGamutTag = 0x72696732, // rig2

    /// <summary>screening description tag</summary>
    ScreeningDescTag = 0x73637264, // scrd

    /// <summary>screening tag</summary>
    ScreeningTag = 0x7363726E, // scrn

    /// <summary>technology tag</summary>
    TechnologyTag = 0x74656368, // tech

    /// <summary>UcrBg tag</summary>
    UcrBgTag = 0x62666420, // bfd_

    /// <summary>viewing conditions description tag</summary>
    ViewingCondDescTag = 0x76756564, // vued

    /// <summary>viewing conditions tag</summary>
    ViewingConditionsTag = 0x76696577, // view
}
