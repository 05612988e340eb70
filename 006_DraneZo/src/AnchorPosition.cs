/// <summary>
/// Four ordered anchor slots with implicit values 0 through 3, Primary first.
/// </summary>
internal enum AnchorPosition
{
    Primary,
    Secondary,
    Tertiary,
    Quaternary
}
