/// <summary>
/// Three kinds, with Default first, so it is the zero value.
/// </summary>
internal enum Kind
{
    Default,
    Primary,
    Secondary
}
