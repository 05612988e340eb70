/// <summary>
/// Seven vertical alignment positions, implicitly numbered zero to six in declaration order.
/// </summary>
internal enum BaselineAlignment
{
    NormalVertical,

    Top,

    Cap,

    Half,

    Base,

    Bottom,

    ContinuousVertical
}
