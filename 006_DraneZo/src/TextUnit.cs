/// <summary>
/// Text measurement units, with None last as the member for no unit.
/// </summary>
internal enum TextUnit {
    Pt,
    Em,
    Ex,
    Percents,
    Px,
    In,
    Cm,
    Mm,
    Pc,
    None
}
