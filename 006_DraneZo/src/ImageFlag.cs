/// <summary>
/// Fifteen numbered options, Option0 through Option14, whose default values run from zero to
/// fourteen.
/// </summary>
internal enum ImageFlag
{
    Option0,

    Option1,

    Option2,

    Option3,

    Option4,

    Option5,

    Option6,

    Option7,

    Option8,

    Option9,

    Option10,

    Option11,

    Option12,

    Option13,

    Option14
}
