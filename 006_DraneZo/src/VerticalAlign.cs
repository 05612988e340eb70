/// <summary>
/// NormalVertical is zero, the value an unset field takes; reordering members changes stored
/// values.
/// </summary>
internal enum VerticalAlign
{
    NormalVertical,
    Top,
    Cap,
    Half,
    Base,
    Bottom,
    ContinuousVertical
}
