/// <summary>
/// Unit categories numbered one to eight, so zero names no member.
/// </summary>
internal enum UnitKind
{
    FontRelative = 1,

    ViewportRelative,

    Length,

    Angle,

    Time,

    Frequency,

    Resolution,

    Percentage
}
