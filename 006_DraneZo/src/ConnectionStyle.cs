/// <summary>
/// Five connection styles numbered zero to four, with Default as the zero value and Custom as the
/// last.
/// </summary>
internal enum ConnectionStyle
{
    Default = 0,
    Straight = 1,
    Curved = 2,
    Elbow = 3,
    Custom = 4,
}
