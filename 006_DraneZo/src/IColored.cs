/// <summary>
/// Contract for objects that expose their colour as a jqa value.
/// </summary>
internal interface IColored
{
    jqa GetColor();
}
