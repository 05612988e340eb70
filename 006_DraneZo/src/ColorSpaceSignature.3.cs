/// <summary>
/// Color space signatures stored as 32-bit unsigned values: eleven named spaces such as XYZ, Lab,
/// RGB, gray and CMYK, fourteen numbered entries from N2 through N15, and NamedData and
/// UnknownData. Every value is nonzero, so a default-initialized field of this type matches no
/// member.
/// </summary>
internal enum ColorSpaceSignature : uint
{
    XyzData = 1482250784u,

    LabData = 1281450528u,

    LuvData = 1282766368u,

    YCbCrData = 1497588338u,

    YxyData = 1501067552u,

    RgbData = 1380401696u,

    GrayData = 1196573017u,

    HsvData = 1213421088u,

    HlsData = 1212961568u,

    CmykData = 1129142603u,

    CmyData = 1129142560u,

    N2ColorData = 843271250u,

    N3ColorData = 860048466u,

    N4ColorData = 876825682u,

    N5ColorData = 893602898u,

    N6ColorData = 910380114u,

    N7ColorData = 927157330u,

    N8ColorData = 943934546u,

    N9ColorData = 960711762u,

    N10CcolorData = 1094929490u,

    N11ColorData = 1111706706u,

    N12ColorData = 1128483922u,

    N13ColorData = 1145261138u,

    N14ColorData = 1162038354u,

    N15ColorData = 1178815570u,

    NamedData = 1852662636u,

    UnknownData = 1061109567u
}
