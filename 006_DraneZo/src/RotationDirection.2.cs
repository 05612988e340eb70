/// <summary>
/// Two rotation directions, with default value 0 being Counterclockwise.
/// </summary>
internal enum RotationDirection : int
{
    Counterclockwise = 0,
    Clockwise = 1
}
