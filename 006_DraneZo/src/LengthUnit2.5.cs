/// <summary>
/// Length units from Pt through Pc plus None, numbered 0 to 9.
/// </summary>
internal enum LengthUnit2
    {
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
