/// <summary>
/// Length units; Pt is 0 and so the default, and None comes last.
/// </summary>
enum LengthUnit2 {
    Pt,

    Em,

    Ex,

    Percents,

    Px,

    In,

    Cm,

    Mm,

    Pc,

    None,
}
